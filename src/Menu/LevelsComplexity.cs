/*
 * Difficulty picker. Each of the four difficulty buttons stores a temporary complexity on the game
 * controller's level manager and opens the levels menu, whose OnInitialize reads that value back
 * with GetTemporaryComplexity to choose which levels to list. The remaining buttons go to the main
 * menu or the settings menu.
 */
using Level;
using UnityEngine;
using UnityEngine.UI;

namespace Menu
{
    public class LevelsComplexity : MonoBehaviour
    {
        /// <summary>
        /// Buttons send these values as plain integers, from entertiment 0 to settings 5, so
        /// reordering the members changes which action each existing button triggers.
        /// </summary>
        public enum ButtonsID
        {
            entertiment,
            easy,
            normal,
            hard,
            mainMenu,
            settings
        }

        public Color textColorNormal;
        public Color textColorHover;

        public void OnButtonClick(int buttonID)
        {
            switch (buttonID)
            {
                case (int)ButtonsID.entertiment:
                    // The complexity must be set before the switch, because SwitchToMenu calls the
                    // levels menu's OnInitialize right away and that method reads the value then.
                    GameControl.GameController.GetInstance().levelManager.SetTemporaryComplexity(LevelComplexity.entertainment);
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.levelsMenu);
                    break;

                case (int)ButtonsID.easy:
                    GameControl.GameController.GetInstance().levelManager.SetTemporaryComplexity(LevelComplexity.easy);
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.levelsMenu);
                    break;

                case (int)ButtonsID.normal:
                    GameControl.GameController.GetInstance().levelManager.SetTemporaryComplexity(LevelComplexity.normal);
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.levelsMenu);
                    break;

                case (int)ButtonsID.hard:
                    GameControl.GameController.GetInstance().levelManager.SetTemporaryComplexity(LevelComplexity.hard);
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.levelsMenu);
                    break;

                case (int)ButtonsID.mainMenu:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.mainMenu);
                    break;

                case (int)ButtonsID.settings:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.settingsMenu);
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
