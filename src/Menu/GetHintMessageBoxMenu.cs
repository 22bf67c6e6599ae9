/*
 * Message box that offers a hint in exchange for an advertisement. The rewarded option asks the
 * ads object to show a rewarded ad, the interstitial option prepares the hint and shows a
 * full-screen ad, and no returns to the toolbar menu. Ad objects are found by name, and each ad
 * option does nothing if its object is absent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Menu
{
    public class GetHintMessageBoxMenu : MonoBehaviour
    {
        public enum ButtonsID
        {
            yesRewarded,
            no,
            yesInterstitial,
        }

        public Color textColorNormal;
        public Color textColorHover;

        public void OnButtonClick(int buttonID)
        {
            switch (buttonID)
            {
                case (int)ButtonsID.yesRewarded:
                    GameObject rewardedAdvertisments = GameObject.Find(ObjectName.ObjectName.unityAdvertisements);
                    // This case does not switch menus itself, so the message box stays open here
                    // whether or not the ad object was found.
                    if (rewardedAdvertisments != null)
                    {
                        rewardedAdvertisments.SendMessage("ShowRewardedAd");
                    }
                    break;

                case (int)ButtonsID.no:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.toolBarMenu);
                    break;

                case (int)ButtonsID.yesInterstitial:
                    GameObject fullScreenAd = GameObject.Find(ObjectName.ObjectName.admobAdvertisments);
                    if (fullScreenAd != null)
                    {
                        // The hint flag is set before the interstitial is requested, so it is
                        // already in place by the time the ad closes.
                        GameControl.GameController.GetInstance().
                        prompterManager.ShowTheHintAfterFullScreenAdIsClosed(true);

                        MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.toolBarMenu);
                        fullScreenAd.SendMessage("ShowInterstitial");
                    }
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
