/*
 * Pause screen whose buttons go to the main menu, the difficulty picker or back to the toolbar
 * menu through MenuNavigator. The restart button instead reloads the TrainBrain scene and calls
 * the game controller's OnPlay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Menu
{
    public class PauseMenu : MonoBehaviour
    {
        public enum ButtonsID
        {
            mainMenu,
            chooseLevel,
            restartLevel,
            resumeLevel
        }

        public Color textColorNormal;
        public Color textColorHover;

        public void OnButtonClick(int buttonID)
        {
            switch (buttonID)
            {
                case (int)ButtonsID.mainMenu:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.mainMenu);
                    break;

                case (int)ButtonsID.chooseLevel:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.levelsComplexity);
                    break;

                case (int)ButtonsID.restartLevel:
                    // No level is set here, unlike with the level buttons in LevelsMenu. The scene
                    // load is asynchronous, so OnPlay runs before the new scene has loaded.
                    SceneManager.LoadSceneAsync("TrainBrain");
                    GameControl.GameController.GetInstance().OnPlay();
                    break;

                case (int)ButtonsID.resumeLevel:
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
