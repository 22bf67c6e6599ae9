/*
 * Manages hints during play: the hint count, what to offer when none are left, and an idle timer
 * that draws attention to hints. RequestHint spends a stored hint and hands off to the
 * PrompterView on the "EqualSign" object; with none left, it opens one of four message boxes based
 * on ad readiness and connectivity. OnTimer counts idle ticks while the toolbar menu shows and may
 * start a hand animation on the directional light; OnActivity resets the count and stops it.
 * Prompting turns off once a hint starts and stays off until EnablePrompting(true).
 */
using Menu;
using UnityEngine;
using GameControl;
using Interfaces;
using ObjectName;
using Report;

namespace Prompter
{
    public class PrompterManager
    {
        /// <summary>
        /// Counted in OnTimer calls, not seconds, so the real delay depends on how often the caller
        /// ticks.
        /// </summary>
        const int noActivityThresholdToAnimateHintsPossibility = 15;

        int _numberOfHints;
        int _noActivityCounter;
        PrompterView _prompterViewInstance;
        GameObject _directionalLight;
        bool _isAnimationStarted;
        bool _promptingEnabled;
        /// <summary>
        /// Set by callers so that a hint is shown once a full-screen ad closes; RequestHint and
        /// ShowTheHint both clear it.
        /// </summary>
        bool _toShowTheHintAfterFullScreenAdIsClosed;

        public void SetNumberOfHints(int numberOfHints)
        {
            _numberOfHints = numberOfHints;
        }

        public int GetNumberOfHints()
        {
            return _numberOfHints;
        }

        public void IncrementNumberOfHints()
        {
            _numberOfHints++;
        }

        /// <summary>
        /// Returns true only when a stored hint was spent. Fallbacks are tried in order. A
        /// rewarded-ad offer comes first, when online with a rewarded ad ready. An interstitial
        /// offer follows, when one is loaded, checked without the connection test. A check-internet
        /// box comes next, when offline, and a try-later box otherwise.
        /// </summary>
        public bool RequestHint()
        {
            if(false == _promptingEnabled)
            {
                return false;
            }

            ShowTheHintAfterFullScreenAdIsClosed(false);

            if(_numberOfHints > 0)
            {
                _numberOfHints--;
                // The new count is saved at once, so the spent hint stays spent if the game
                // closes.
                GameController.GetInstance().profileManager.SaveNumberOfHints(_numberOfHints);
                ShowTheHint();
                return true;
            }
            else if(GameController.GetInstance().IsConnectedToInternet() && CanShowRewardedHint())
            {
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.getHintMessageBoxMenu);
            }
            else if(CanShowInterstitialHint())
            {
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.getInterstitialHintMessageBoxMenu);
            }
            else if(!GameController.GetInstance().IsConnectedToInternet())
            {
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.checkInternetMessageBoxMenu);
            }
            else
            {
                MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.tryLaterMessageBoxMenu);
            }
    
            return false;
        }

        public void ShowTheHintAfterFullScreenAdIsClosed(bool toShow)
        {
            _toShowTheHintAfterFullScreenAdIsClosed = toShow;
        }

        public bool HasToShowTheHintAfterFullScreenAdIsClosed()
        {
            return _toShowTheHintAfterFullScreenAdIsClosed;
        }

        /// <summary>
        /// Readiness is checked live on each call by finding the ads object by name; a missing
        /// object or component counts as not ready.
        /// </summary>
        public bool CanShowRewardedHint()
        {
            GameObject unityAdvertisements = GameObject.Find(ObjectName.ObjectName.unityAdvertisements);
            if (null != unityAdvertisements)
            {
                UnityAdManager unityAdManager = unityAdvertisements.GetComponent<UnityAdManager>();
                if (null != unityAdManager && unityAdManager.IsReadyRewarded())
                {
                    return true;
                }
            }
            return false;
        }

        public bool CanShowInterstitialHint()
        {
            GameObject adMobAdvertisements = GameObject.Find(ObjectName.ObjectName.admobAdvertisments);
            if(null != adMobAdvertisements)
            {
                AdmobAdManager admobadManager = adMobAdvertisements.GetComponent<AdmobAdManager>();
                if (null != admobadManager &&  admobadManager.IsInterstitialLoaded())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The view reference is found lazily and cached. Prompting is switched off before the view
        /// starts, so later RequestHint calls return false until EnablePrompting(true). If the view
        /// is not found, nothing starts and prompting is left unchanged.
        /// </summary>
        public void ShowTheHint()
        {
            ShowTheHintAfterFullScreenAdIsClosed(false);

            if(null == _prompterViewInstance)
            {
                GameObject equalSignObject = GameObject.Find("EqualSign");
                if(null != equalSignObject)
                {
                    _prompterViewInstance = equalSignObject.GetComponent<PrompterView>();
                }
            }

            if(null != _prompterViewInstance)
            {
                _promptingEnabled = false;
                _prompterViewInstance.SendMessage("OnStartHint");
            }
        }

        /// <summary>
        /// Idle ticks count only while no animation runs and the toolbar menu is current. Example:
        /// on the 15th counted tick the counter resets to 0 and the animation is tried; if no ad is
        /// ready it does not start, and another 15 ticks must pass.
        /// </summary>
        public void OnTimer()
        {
            if(_isAnimationStarted || MenuNavigator.GetInstance().CurrentMenuType != MenuNavigator.MenuTypes.toolBarMenu)
            {
                return;
            }

            if(++_noActivityCounter >= noActivityThresholdToAnimateHintsPossibility)
            {
                _noActivityCounter = 0;
                AnimateHintingPossibility();
            }
        }

        public void OnActivity()
        {
            _noActivityCounter = 0;
            StopAnimateHintingPossibility();
        }

        public void EnablePrompting(bool enable)
        {
            _promptingEnabled = enable;
        }

        private void AnimateHintingPossibility()
        {
            if(null == _directionalLight)
            {
                _directionalLight = GameObject.Find("Directional Light");
            }

            // Starts the hand animation only when a rewarded or interstitial ad is ready, and
            // marks it started so OnTimer stops counting.
            if(null != _directionalLight && !_isAnimationStarted)
            {
                if(CanShowRewardedHint() || CanShowInterstitialHint())
                {
                    _directionalLight.SendMessage("OnStartHandAnimation");
                    _isAnimationStarted = true;
                }
            }
        }

        /// <summary>
        /// Sends the stop message only after a start was sent, which keeps the start and stop
        /// messages paired.
        /// </summary>
        private void StopAnimateHintingPossibility()
        {
            if(null != _directionalLight && _isAnimationStarted)
            {
                _directionalLight.SendMessage("OnStopHandAnimation");
                _isAnimationStarted = false;
            }
        }

    }
}
