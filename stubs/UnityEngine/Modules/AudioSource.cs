// Stand-in for Unity's UnityEngine.AudioSource (engine), written from the game's calls.
namespace UnityEngine
{
    /// <summary>Keeps the state that is set; Play/Stop switch isPlaying. No sound is made here, so a one-shot leaves no state.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}
