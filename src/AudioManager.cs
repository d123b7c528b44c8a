/*
 * A central sound player with one clip and volume per SoundType. PlaySound plays short effects as
 * one-shots through this object's own AudioSource. PlayMusic, PauseMusic and UnPauseMusic control
 * a separate music AudioSource taken from the main camera. Other scripts hold this object and call
 * these methods by enum value.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// The numbers in the comments follow declaration order. PlaySound maps the first eight values
    /// and PlayMusic maps the last two.
    /// </summary>
    public enum SoundType
    {
        MACHINEPLACE,           //0
        MACHINESHOOT,           //1
        MACHINEDESTROYED,       //2
        SWITCHSELECTION,        //3

        ENEMYHIT,               //4
        ENEMYDEATH,             //5

        BUTTONPRESS,            //6
        GAMEBEGIN,              //7
        MENUTHEME,              //8
        GAMETHEME               //9
    }

    [Header("Machine Sounds")]
    [SerializeField] private AudioClip machinePlace;
    /// <summary>
    /// The Inspector slider keeps each volume between 0.1 and 1.0. The value is used as the
    /// PlayOneShot volume scale or as the music source's volume.
    /// </summary>
    [Range(0.1f, 1.0f)][SerializeField] private float machinePlaceVolume = 1.0f;
    [SerializeField] private AudioClip machineShoot;
    [Range(0.1f, 1.0f)][SerializeField] private float machineShootVolume = 1.0f;
    [SerializeField] private AudioClip machineDestroyed;
    [Range(0.1f, 1.0f)][SerializeField] private float machineDestroyVolume = 1.0f;
    [SerializeField] private AudioClip switchSelection;
    [Range(0.1f, 1.0f)][SerializeField] private float switchSelectionVolume = 1.0f;

    [Header("Enemy sounds")]
    [SerializeField] private AudioClip enemyHit;
    [Range(0.1f, 1.0f)][SerializeField] private float enemyHitVolume = 1.0f;
    [SerializeField] private AudioClip enemyDeath;
    [Range(0.1f, 1.0f)][SerializeField] private float enemyDeathVolume = 1.0f;

    [Header("Other sounds")]
    [SerializeField] private AudioClip buttonPress;
    [Range(0.1f, 1.0f)][SerializeField] private float buttonPressVolume = 1.0f;
    [SerializeField] private AudioClip gameBegin;
    [Range(0.1f, 1.0f)][SerializeField] private float gameBeginVolume = 1.0f;

    //music
    [SerializeField] private AudioClip menuTheme;
    [Range(0.1f, 1.0f)][SerializeField] private float menuThemeVolume = 1.0f;
    [SerializeField] private AudioClip gameTheme;
    [Range(0.1f, 1.0f)][SerializeField] private float gameThemeVolume = 1.0f;

    private AudioSource audioSource;
    public AudioSource musicSource;

    private void Awake()
    {
        
        // This replaces any Inspector value of musicSource, so the scene needs a camera tagged
        // MainCamera that carries an AudioSource.
        musicSource = Camera.main.GetComponent<AudioSource>();
    }

    void Start()
    {
        // The effects source is fetched in Start, so PlaySound must not be called on this object
        // before its Start has run.
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(SoundType soundType)
    {
        AudioClip soundToPlay = null;
        // The volume stays at 1.0 for any type that has no case below.
        float soundVolume = 1.0f;

        switch (soundType)
        {
            case SoundType.MACHINEPLACE:
                soundToPlay = machinePlace;
                soundVolume = machinePlaceVolume;
                break;
            case SoundType.MACHINESHOOT:
                soundToPlay = machineShoot;
                soundVolume = machineShootVolume;
                break;
            case SoundType.MACHINEDESTROYED:
                soundToPlay = machineDestroyed;
                soundVolume = machineDestroyVolume;
                break;
            case SoundType.SWITCHSELECTION:
                soundToPlay = switchSelection;
                soundVolume = switchSelectionVolume;
                break;

            case SoundType.ENEMYHIT:
                soundToPlay = enemyHit;
                soundVolume = enemyHitVolume;
                break;
            case SoundType.ENEMYDEATH:
                soundToPlay = enemyDeath;
                soundVolume = enemyDeathVolume;
                break;

            case SoundType.BUTTONPRESS:
                soundToPlay = buttonPress;
                soundVolume = buttonPressVolume;
                break;
            case SoundType.GAMEBEGIN:
                soundToPlay = gameBegin;
                soundVolume = gameBeginVolume;
                break;

        }

        // PlayOneShot layers the clip over anything already playing on the source instead of
        // replacing it, so rapid effects can overlap.
        audioSource.PlayOneShot(soundToPlay, soundVolume);
    }

    public void PlayMusic(SoundType musicType)
    {
        AudioClip musicToPlay = null;
        float musicVolume = 1.0f;

        switch (musicType)
        {
            case SoundType.MENUTHEME:
                musicToPlay = menuTheme;
                musicVolume = menuThemeVolume;
                break;
            case SoundType.GAMETHEME:
                musicToPlay = gameTheme;
                musicVolume = gameThemeVolume;
                break;
        }

        // Stopping before the clip is swapped makes the new theme start from its beginning, even
        // if the same theme was already playing.
        musicSource.Stop();
        musicSource.clip = musicToPlay;
        musicSource.volume = musicVolume;
        musicSource.Play();
    }

    /// <summary>
    /// Pause keeps the playback position, so UnPauseMusic resumes where it stopped, while PlayMusic
    /// always restarts.
    /// </summary>
    public void PauseMusic()
    {
        musicSource.Pause();
    }

    public void UnPauseMusic()
    {
        musicSource.UnPause();
    }
}
