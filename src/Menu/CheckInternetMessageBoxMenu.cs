/*
 * Message box with a single OK button that returns to the toolbar menu through MenuNavigator. It
 * also swaps label colors on pointer enter and exit, and keeps the empty OnInitialize and
 * OnLeaving handlers that MenuNavigator sends by message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Menu
{
    public class CheckInternetMessageBoxMenu : MonoBehaviour
    {
        public enum ButtonsID
        {
            ok,
        }

        public Color textColorNormal;
        public Color textColorHover;

        public void OnButtonClick(int buttonID)
        {
            switch (buttonID)
            {
                case (int)ButtonsID.ok:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.toolBarMenu);
                    break;
            }
        }

        public void OnInitialize()
        {
        }

        public void OnLeaving()
        {
        }

        public void OnButtonPointerEnter(Text text)
        {
            text.color = textColorHover;
        }

        public void OnButtonPointerExit(Text text)
        {
            text.color = textColorNormal;
        }
    }

}
