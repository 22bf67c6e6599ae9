/*
 * Connects MenuNavigator to Unity's lifecycle. Start runs the navigator's Initialize, and each
 * frame an Escape key press, which is also how Android reports its back button, steps back through
 * the menu tree.
 */
using UnityEngine;

namespace Menu
{
    public class MenuView : MonoBehaviour
    {
        // Use this for initialization
        public MenuView()
        {

        }

        public void Start()
        {
            MenuNavigator.GetInstance().Initialize();
        }


        // Update is called once per frame
        public void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                MenuNavigator.GetInstance().BackByMenuTree();
            }
        }

        public void OnGUI()
        {

        }
    }
}
