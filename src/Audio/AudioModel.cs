/*
 * Plain model object that exposes public audio players and answer-feedback clip lists for other
 * code to fill and play.
 */
using UnityEngine;

namespace Audio
{
  public class AudioModel : Interfaces.IModel
  {
    public AudioSource audioSourceEmotions;
    public AudioSource audioSourceBackGroundGame;
    public AudioSource audioSourceBackGroundMenu;
    public AudioSource audioSourceDrag;
    public AudioSource audioSourceDrop;
    public AudioSource audioSourceExerciseIsReady;
    /// <summary>
    /// Each clip list starts with one null slot until clips are assigned.
    /// </summary>
    public AudioClip[] audioClipPositive = new AudioClip[1];
    public AudioClip[] audioClipNegative = new AudioClip[1];

    ~AudioModel()
    {
    }
  }
}
