/*
 * Plays menu or gameplay audio. SetAmbientSound switches mode, stops both sources and starts the
 * new clips, and Update restarts the music source whenever it has stopped, using GetNextAudioClip
 * to pick the next clip. Gameplay music follows gameplayMusicPattern, whose entries index into
 * inGameMusicClips, from a random starting point, while menu music loops the first menu clip.
 */
using UnityEngine;

public class AmbientAudio : MonoBehaviour
{
    public AudioClip[] inGameMusicClips;
    public AudioClip[] menuMusicClips;
    public AudioClip soundClip;

    public AudioSource soundSource;
    public AudioSource musicSource;

    int audioClipIndexer;

    AmbientAudioType lastType = AmbientAudioType.none;

    /// <summary>
    /// Entries run from 0 to 4, so gameplay music needs at least five clips to cover the pattern.
    /// </summary>
    int[] gameplayMusicPattern = new int[] {0, 1, 3,2,4,3,1,0,2,1,0,4,1};

    public enum AmbientAudioType
    {
        MainMenu,
        GamePlay,
        none
    }

    public void SetAmbientSound(AmbientAudioType _type)
    {
        // Repeating the current mode does nothing, so music already playing is not restarted.
        if(lastType == _type){
            return;
        }

        soundSource.Stop();
        musicSource.Stop();

        lastType = _type;

        switch (_type)
        {
            case AmbientAudioType.none:
                break;
            case AmbientAudioType.MainMenu:

                musicSource.clip = menuMusicClips[0];
                musicSource.Play();
                break;

            case AmbientAudioType.GamePlay:
                
                soundSource.clip = soundClip;
                soundSource.Play();

                if(inGameMusicClips != null && inGameMusicClips.Length > 0){
                    // Random.Range with ints excludes its upper bound, so the start index is 0 to
                    // 11 of 13 entries. If the clip lookup throws, the catch logs the index and
                    // Play runs with whatever clip the source already held.
                    audioClipIndexer = Random.Range(0, gameplayMusicPattern.Length - 1);
                    try{
                        musicSource.clip = inGameMusicClips[gameplayMusicPattern[audioClipIndexer]];
                    }catch{
                        Debug.Log("error in music index " + audioClipIndexer);
                    }
                    musicSource.Play();
                }
                break;
        }
    }

    void Start()
    {
        audioClipIndexer = Random.Range(0, gameplayMusicPattern.Length-1);
    }

	void Update () {

        // SetMusic(false) disables the source, which also keeps this loop from restarting it.
        if (!musicSource.isPlaying && musicSource.enabled)
        {
            AudioClip _clip = null;

            

            if(lastType == AmbientAudioType.GamePlay && inGameMusicClips != null && inGameMusicClips.Length>0){
                 _clip = GetNextAudioClip(lastType);
            }

            if(lastType == AmbientAudioType.MainMenu){
                _clip = GetNextAudioClip(lastType);
            }

            if(_clip!=null ){
                musicSource.clip = _clip;
                musicSource.Play();
            }

        }
	}


    AudioClip GetNextAudioClip(AmbientAudioType _audioType)
    {
        if(_audioType == AmbientAudioType.MainMenu){
            return menuMusicClips[0];
        }

        if(_audioType == AmbientAudioType.GamePlay && inGameMusicClips!=null && inGameMusicClips.Length > 0){
            // Advances with wraparound: from 12 the index goes to 13, which resets to 0, giving
            // inGameMusicClips[0].
            audioClipIndexer++;
            if (audioClipIndexer >= gameplayMusicPattern.Length)
            {
                audioClipIndexer = 0;
            }
            return inGameMusicClips[gameplayMusicPattern[audioClipIndexer]];
        }
        return null;
    }

    public void SetMusic(bool _state)
    {
        musicSource.enabled = _state;
    }

}
