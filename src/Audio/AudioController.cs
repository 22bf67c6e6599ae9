/*
 * Plays the game's music and sounds through the AudioModel's players, which it binds to the
 * scene's "AudioSource" object at start and again at each level start, since a scene reload
 * replaces that object. Effects are silent while sound is off; music stops while music is off and
 * the current track resumes when it is back on.
 */
using Interfaces;
using ObjectName;
using UnityEngine;

namespace Audio
{
    /// <summary>
    /// The on/off flags and the chosen background live in the controller, not in the model; the
    /// model holds the sources and clip arrays.
    /// </summary>
    public class AudioController : IController
    {
        /// <summary>
        /// Indexes into ResourceName.backgroungMusics: entry 0 is the game track, entry 1 the menu
        /// track.
        /// </summary>
        private const int gameMusicIndex = 0;
        private const int menuMusicIndex = 1;

        private AudioModel _model = new AudioModel();
        private AudioClip _dropOnTheEggClip;
        private AudioClip _dropOnTheLeafClip;
        /// <summary>
        /// The track the last Play*Background call chose; SetMusicOnOff(true) resumes it, and while
        /// it is null, turning music on starts nothing.
        /// </summary>
        private AudioSource _currentBackground;
        private bool _isSoundOn = true;
        private bool _isMusicOn = true;

        public void OnInitialize()
        {
            BindAudioSources();
        }

        public void OnStartLevel()
        {
            BindAudioSources();
        }

        private void BindAudioSources()
        {
            GameObject audioObject = GameObject.Find(ObjectName.ObjectName.audioSourceName);
            if (null == audioObject)
            {
                return;
            }
            // Each bind adds six new AudioSource components to the found object: two looping
            // tracks and four non-looping players.
            _model.audioSourceBackGroundGame = AddSource(audioObject, ResourceName.backgroungMusics[gameMusicIndex], true);
            _model.audioSourceBackGroundMenu = AddSource(audioObject, ResourceName.backgroungMusics[menuMusicIndex], true);
            // The emotion and drop players start without a clip because PlaySound sets one on each
            // call.
            _model.audioSourceEmotions = AddSource(audioObject, null, false);
            _model.audioSourceDrag = AddSource(audioObject, ResourceName.dragSound, false);
            _model.audioSourceDrop = AddSource(audioObject, null, false);
            _model.audioSourceExerciseIsReady = AddSource(audioObject, ResourceName.exerciseIsReadySound, false);
            _dropOnTheEggClip = Resources.Load<AudioClip>(ResourceName.dropOnTheEggSound);
            _dropOnTheLeafClip = Resources.Load<AudioClip>(ResourceName.dropOnTheLeafSound);
            // Loads Constant.numberOfaudioClips positive clips and as many negative ones; both
            // name arrays and the model's clip arrays need at least that many entries.
            for (int i = 0; i < Constant.numberOfaudioClips; i++)
            {
                _model.audioClipPositive[i] = Resources.Load<AudioClip>(ResourceName.positiveSounds[i]);
                _model.audioClipNegative[i] = Resources.Load<AudioClip>(ResourceName.negativeSounds[i]);
            }
            // The sources just bound are new, so nothing counts as the chosen track until a
            // Play*Background call.
            _currentBackground = null;
        }

        private static AudioSource AddSource(GameObject audioObject, string clip, bool loop)
        {
            AudioSource source = audioObject.AddComponent<AudioSource>();
            source.clip = clip == null ? null : Resources.Load<AudioClip>(clip);
            source.loop = loop;
            return source;
        }

        public void PlayMenuBackground()
        {
            SwitchBackground(_model.audioSourceBackGroundMenu, _model.audioSourceBackGroundGame);
        }

        public void PlayGameBackground()
        {
            SwitchBackground(_model.audioSourceBackGroundGame, _model.audioSourceBackGroundMenu);
        }

        private void SwitchBackground(AudioSource background, AudioSource other)
        {
            // The other track stops even with music off, and the chosen one is recorded
            // regardless, so switching music on later resumes it; the isPlaying check keeps a call
            // for the track already playing, such as PlayMenuBackground twice in a row, from
            // restarting it.
            other.Stop();
            _currentBackground = background;
            if (_isMusicOn && !background.isPlaying)
            {
                background.Play();
            }
        }

        private void PlaySound(AudioSource source, AudioClip clip)
        {
            // With sound off the clip is not even set, and nothing is kept to play later.
            if (_isSoundOn)
            {
                source.clip = clip;
                source.Play();
            }
        }

        public void OnRightAnswer()
        {
            // The int overload of Random.Range excludes its maximum, so with 3 clips it picks
            // index 0, 1 or 2.
            PlaySound(_model.audioSourceEmotions, _model.audioClipPositive[Random.Range(0, Constant.numberOfaudioClips)]);
        }

        public void OnWrongAnswer()
        {
            PlaySound(_model.audioSourceEmotions, _model.audioClipNegative[Random.Range(0, Constant.numberOfaudioClips)]);
        }

        public void OnDraggedAnElement()
        {
            // Replays the drag player's own clip, loaded from ResourceName.dragSound at bind time.
            PlaySound(_model.audioSourceDrag, _model.audioSourceDrag.clip);
        }

        public void OnDroppedOnTheEgg()
        {
            PlaySound(_model.audioSourceDrop, _dropOnTheEggClip);
        }

        public void OnDroppedOnTheLeaf()
        {
            PlaySound(_model.audioSourceDrop, _dropOnTheLeafClip);
        }

        public void OnExerciseIsReady()
        {
            PlaySound(_model.audioSourceExerciseIsReady, _model.audioSourceExerciseIsReady.clip);
        }

        public bool GetSoundOnOff()
        {
            return _isSoundOn;
        }

        public void SetSoundOnOff(bool isOn)
        {
            _isSoundOn = isOn;
        }

        public bool GetMusicOnOff()
        {
            return _isMusicOn;
        }

        public void SetMusicOnOff(bool isOn)
        {
            _isMusicOn = isOn;
            // Off stops both tracks; on resumes only the chosen track, and only if it is not
            // already playing.
            if (!isOn)
            {
                _model.audioSourceBackGroundGame.Stop();
                _model.audioSourceBackGroundMenu.Stop();
            }
            else if (null != _currentBackground && !_currentBackground.isPlaying)
            {
                _currentBackground.Play();
            }
        }

        public void OnTimer()
        {
        }

        public void OnPlay()
        {
        }

        public void OnNewExerciseGenerated()
        {
        }

        public void OnNewTableGenerated()
        {
        }

        public IModel GetModel()
        {
            return _model;
        }
    }
}
