/*
 * Drives the in-game toolbar. It routes button presses to menu switches, the game-over message or
 * a hint request. It also sets up and tears down the toolbar as the game view is entered and left.
 * OnInitialize and OnLeaving mirror each other: the first shows the ad banner, starts game music
 * and marks the game started; the second hides the banner, resets hint inactivity, switches to
 * menu music and marks the game paused. The level label and star sprite appear only outside
 * survival mode, where the finish button is hidden instead. The hint counter text is refreshed
 * from the prompter manager after each change that could alter it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Items;
using GameControl;

namespace Menu
{
    public class ToolBarMenu : MonoBehaviour
    {
        public GameObject cloud;
        public GameObject finishButton;
        public Text cloudText;
        public Text hintText;
        public Image stars;

        public Color textColorNormal;
        public Color textColorHover;

        /// <summary>
        /// The integer comes from the button's setup and is compared against ButtonsID values cast
        /// to int. An ID matching none of the four cases does nothing.
        /// </summary>
        public void OnButtonClick(int buttonID)
        {
            switch (buttonID)
            {
                case (int)ButtonsID.settings:
                {
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.settingsMenuPopup);
                    break;
                }
                case (int)ButtonsID.pause:
                {
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.pauseMenu);
                    break;
                }
                case (int)ButtonsID.finish:
                {
                    // The game view object is looked up by name on each press and told to end the
                    // game through Unity messaging, not a direct call.
                    GameObject gameView = GameObject.Find(ObjectName.ObjectName.gameView);
                    gameView.SendMessage("OnGameOver");
                    break;
                }
                case (int)ButtonsID.hint:
                {
                    // RequestHint lowers the hint count only when one is left; otherwise it opens
                    // a message box and the count stays, so the label set below shows either the
                    // reduced or the unchanged number. OnActivity resets the idle counter and
                    // stops any hint hand animation.
                    GameController.GetInstance().prompterManager.RequestHint();
                    GameController.GetInstance().prompterManager.OnActivity();
                    hintText.text = GameController.GetInstance().prompterManager.GetNumberOfHints().ToString();
                    break;
                }
            }
        }

        public void OnInitialize()
        {
            // Survival hides the level cloud, while level play hides the finish button and shows
            // the level number and stars instead.
            if(GameController.GetInstance().IsInSurvival())
            {
                cloud.SetActive(false);
            }
            else 
            {
                finishButton.SetActive(false);
                cloudText.text = "Level-" + GameController.GetInstance().levelManager.GetCurrentLevel().ToString();
                int numberOfStars = GameController.GetInstance().profileManager.GetNumberOfStarsForCurrentLevel();
                // Counts 0 to 5 each pick their own sprite; any other count leaves the previous
                // override sprite in place.
                switch(numberOfStars)
                {
                    case 0:
                    {
                        stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStarsGray);
                        break;
                    }
                    case 1:
                    {
                        stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars1);
                        break;
                    }
                    case 2:
                    {
                        stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars2);
                        break;
                    }
                    case 3:
                    {
                        stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars3);
                        break;
                    }
                    case 4:
                    {
                        stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars4);
                        break;
                    }
                    case 5:
                    {
                        stars.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ObjectName.ResourceName.levelButtonStars5);
                        break;
                    }
                }
            }

            hintText.text = GameController.GetInstance().prompterManager.GetNumberOfHints().ToString();
            hintText.color = textColorNormal;
            GameObject objAdmobAdvertisments = GameObject.Find(ObjectName.ObjectName.admobAdvertisments);
            objAdmobAdvertisments.SendMessage("ShowBanner");
            GameController.GetInstance().audioController.PlayGameBackground();
            // The state is set to started last, so PrompterView's per-frame update, which skips
            // work while paused, resumes only after the toolbar is set up.
            GameController.GetInstance().State = GameController.GameStates.started;
        }

        public void UpdateNumberOfHints()
        {
            // The label may be absent or hidden when this is called, and then the update is
            // skipped.
            if(null != hintText && hintText.IsActive())
            {
                hintText.text = GameController.GetInstance().prompterManager.GetNumberOfHints().ToString();
                hintText.color = textColorNormal;
            }
        }

        public void OnLeaving()
        {
            GameObject objAdmobAdvertisments = GameObject.Find(ObjectName.ObjectName.admobAdvertisments);
            objAdmobAdvertisments.SendMessage("HideBanner");
            GameController.GetInstance().prompterManager.OnActivity();
            GameController.GetInstance().audioController.PlayMenuBackground();
            // Marking the game paused halts PrompterView's per-frame movement until OnInitialize
            // sets the state back to started.
            GameController.GetInstance().State = GameController.GameStates.paused;
        }

        /// <summary>
        /// This pair of handlers serves every toolbar label passed in, swapping between the hover
        /// and normal colours.
        /// </summary>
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
