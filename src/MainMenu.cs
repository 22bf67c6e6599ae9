/*
 * Drives the main menu screen. UI buttons pass an integer that OnButtonClick matches against
 * ButtonsID to start play, open another menu through MenuNavigator, or quit, and pointer events
 * swap a label between two colors. MenuNavigator calls OnInitialize and OnLeaving by message when
 * this menu is shown or left.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using ObjectName;

public class MainMenu : MonoBehaviour
{
    public enum ButtonsID
    {
        play,
        settings,
        levels,
        survival,
        exit
    }

    public Color textColorNormal;
    public Color textColorHover;

    public void OnButtonClick(int buttonID)
    {
        // The lookup runs for every button, but only the play case uses it. That case does not
        // check it for null, so the game view object must exist when play is pressed.
        GameObject gameViewObject = GameObject.Find(ObjectName.ObjectName.gameView);

        switch (buttonID)
        {
            case (int)ButtonsID.play:
                // The scene load is asynchronous, so the OnPlay message below is sent while the
                // current scene is still loaded.
                SceneManager.LoadSceneAsync("TrainBrain");
                gameViewObject.SendMessage("OnPlay");
                break;

            case (int)ButtonsID.settings:
                Menu.MenuNavigator.GetInstance().SwitchToMenu(Menu.MenuNavigator.MenuTypes.settingsMenu);
                break;

            case (int)ButtonsID.levels:
                Menu.MenuNavigator.GetInstance().SwitchToMenu(Menu.MenuNavigator.MenuTypes.levelsComplexity);
                break;

            case (int)ButtonsID.survival:
                Menu.MenuNavigator.GetInstance().SwitchToMenu(Menu.MenuNavigator.MenuTypes.survivalMenu);
                break;

            case (int)ButtonsID.exit:
                Application.Quit();
                break;
        }
    }

    public void OnButtonPointerEnter(Text text)
    {
        text.color = textColorHover;
    }

    public void OnButtonPointerExit(Text text)
    {
        text.color = textColorNormal;
    }

    public void OnInitialize()
    {
        GameControl.GameController.GetInstance().audioController.PlayMenuBackground();
    }

    public void OnLeaving()
    {

    }
}
