/*
 * Plays each game sound as a one-shot on the AudioSource of this object, and mutes that source
 * according to the saved sound flag, which it reads under QGameManager's key. Only the first
 * instance to wake is stored in instance.
 */
using UnityEngine;

namespace HopIn
{
    /// <summary>
    /// Plays the game's sounds on one AudioSource, muted while the sound setting is off.
    /// </summary>
    public class QAudioManager : MonoBehaviour
    {
        public static QAudioManager instance = null;
        public AudioClip hop;
        public AudioClip bounce;
        public AudioClip acornPickup;
        public AudioClip gameOver;
        public AudioClip inCircle;
        public AudioClip newRecord;

        private AudioSource audioSource;

        private void Awake()
        {
            if (instance == null)
            {
                instance = this;
            }

            audioSource = GetComponent<AudioSource>();
        }

        private void Start()
        {
            // This runs in Start rather than Awake because it reads the key through
            // QGameManager.instance.
            ReloadPlayerAudio();
        }

        public void PlayHop()
        {
            audioSource.PlayOneShot(hop);
        }

        public void PlayBounce()
        {
            audioSource.PlayOneShot(bounce);
        }

        public void PlayAcornPickup()
        {
            audioSource.PlayOneShot(acornPickup);
        }

        public void PlayGameOver()
        {
            audioSource.PlayOneShot(gameOver);
        }

        public void PlayInCircle()
        {
            audioSource.PlayOneShot(inCircle);
        }

        public void NewRecord()
        {
            audioSource.PlayOneShot(newRecord);
        }

        public void SoundCtrl()
        {
            // Flips the saved flag and applies it at once. A flag that was never saved reads as
            // false, so the first toggle turns sound on.
            PlayerPrefsX.SetBool(QGameManager.instance.strIsSoundOn, !PlayerPrefsX.GetBool(QGameManager.instance.strIsSoundOn));
            ReloadPlayerAudio();
        }

        public void ReloadPlayerAudio()
        {
            audioSource.mute = !PlayerPrefsX.GetBool(QGameManager.instance.strIsSoundOn);
        }
    }
}
