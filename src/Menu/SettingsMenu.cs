/*
 * Drives a settings screen whose two sliders switch sound effects and music on or off.
 * OnInitialize reads both flags from the game controller's audio controller and sets each slider
 * value and handle sprite to match. When a slider moves, OnSoundChange or OnMusicChange writes the
 * new flag back, then OnUpdateSoundMusicSlider redraws both handles. The sliders use 0 for on and
 * 1 for off, so the stored flags and the slider positions agree only through those two constants.
 * The Back button returns to whichever menu was shown before.
 */
using UnityEngine;
using GameControl;
using ObjectName;
using UnityEngine.UI;
namespace Menu
{
    public class SettingsMenu : MonoBehaviour
    {
        #region public events

        public enum ButtonsID
        {
            sounds, music, goBack
        }
        /// <summary>
        /// Slider positions: 0 means the setting is on and 1 means it is off. Every comparison
        /// below depends on this pairing.
        /// </summary>
        private const int SettingOn = 0;
        private const int SettingOff = 1;
        public Color textColorNormal;
        public Color textColorHover;
        public Slider soundSlider;
        public Slider musicSlider;

        /// <summary>
        /// Only goBack is acted on. The sounds and music IDs fall through the switch and do nothing
        /// here, because those settings change through OnSoundChange and OnMusicChange.
        /// </summary>
        public void OnButtonClick(int buttonID)
        {
            switch (buttonID)
            {
                case (int)ButtonsID.goBack:
                    MenuNavigator.GetInstance().SwitchToMenu(MenuNavigator.MenuTypes.previousMenu);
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

        /// <summary>
        /// Each call re-reads both flags. The handle sprite is set right beside the value, so the
        /// handle is correct without a separate redraw.
        /// </summary>
        public void OnInitialize()
        {
            if (GameController.GetInstance().audioController.GetSoundOnOff() == true)
            {
                soundSlider.value = SettingOn;
                soundSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingSoundOn);

            }
            else
            {
                soundSlider.value = SettingOff;
                soundSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingSoundOff);
            }
            if (GameController.GetInstance().audioController.GetMusicOnOff() == true)
            {
                musicSlider.value = SettingOn;
                musicSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingMusicOn);
            }
            else
            {
                musicSlider.value = SettingOff;
                musicSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingMusicOff);
            }
        }

        public void OnLeaving()
        {

        }
        public void OnUpdateSoundMusicSlider()
        {

            // A sound value that is neither 0 nor 1 matches no branch and keeps its current
            // sprite. The music check below treats anything other than 0 as off.
            if (soundSlider.value == SettingOff)
            {
                soundSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingSoundOff);

            }
            else if (soundSlider.value == SettingOn)
            {
                soundSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingSoundOn);
            }

            if (musicSlider.value == SettingOn)
            {
                musicSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingMusicOn);
            }
            else
            {
                musicSlider.handleRect.GetComponent<Image>().overrideSprite = Resources.Load<Sprite>(ResourceName.settingMusicOff);
            }
        }
        /// <summary>
        /// Maps the music slider to a flag: 0 gives true and any other value gives false, so a
        /// value of 1 switches music off. Both handles are redrawn afterwards.
        /// </summary>
        public void OnMusicChange()
        {
            if (musicSlider.value == SettingOn)
            {
                GameController.GetInstance().audioController.SetMusicOnOff(true);
            }
            else
            {
                GameController.GetInstance().audioController.SetMusicOnOff(false);
            }
            OnUpdateSoundMusicSlider();
        }
        public void OnSoundChange()
        {
            if (soundSlider.value == SettingOn)
            {
                GameController.GetInstance().audioController.SetSoundOnOff(true);
            }
            else
            {
                GameController.GetInstance().audioController.SetSoundOnOff(false);
            }
            OnUpdateSoundMusicSlider();
        }

        #endregion
    }
}
