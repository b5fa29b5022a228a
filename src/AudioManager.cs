/*
 * Plays game sounds from a clip array indexed by GameClip, on one object that survives scene
 * loads. Music uses two looping sources that crossfade, while effects use a pool that grows on
 * demand and reuses sources whose clip was cleared. Awake loads the saved volumes, Start creates
 * the sources that Update and the Play methods use, and each frame every source eases toward its
 * target volume.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Each value other than None is an index into the sounds array, so this order must match the clips
/// assigned there.
/// </summary>
public enum GameClip
{
    None = -1,
    MenuBackground, BattleBackground01, BattleBackground02,
    GameWindowInning, GameWindowOuting,
    SkillUse, SkillSuper, SkillExtra01, SkillExtra02,
    ItemUse, ItemInvalid, ItemCoin, ItemBuyFail, ItemHitLight,
    EnemyDead, EnemyBossDead, EnemyAttack, 
    PlayerAttack, PlayerHurt,
    CommonSwop, CommonWarning, CommonClick,
    ScoreLevelEnd,
    DazzleLight, Combo1, GameEnding, GameLoging, SkillSlashDown1, SkillSlashDown2,
}

public delegate void OnSoundChanged(float volume);
public class AudioManager : MonoBehaviour
{
    [SerializeField]
    private AudioClip[] sounds;
    private static AudioManager instance;
    public static AudioManager Instance { get { return instance; } }

    public OnSoundChanged OnSoundChanged;
    private const string MusicVolumeKey = "MusicVolume";
    private const string SoundVolumeKey = "SoundVolume";

    private AudioSource musicPlayer;
    private List<AudioSource> soundPlayers;
    private AudioSource tempPlayer;
    [SerializeField]
    private float exchangeDuration = 1f;
    private float musicVolume = 1f;
    public float MusicVolume { get { return musicVolume; } }
    private float soundVolume = 1f;
    public float SoundVolume { get { return soundVolume; } }

    /// <summary>
    /// None yields a null clip; any other value reads sounds at its integer value.
    /// </summary>
    private AudioClip this[GameClip clip] { get{ return clip == GameClip.None ? null : sounds[(int)clip];}}

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;

        musicVolume = PlayerPrefs.GetFloat(MusicVolumeKey, 1f);
        soundVolume = PlayerPrefs.GetFloat(SoundVolumeKey, 1f);
    }

    void Start()
    {
   
        musicPlayer = gameObject.AddComponent<AudioSource>();
        musicPlayer.loop = true;

        tempPlayer = gameObject.AddComponent<AudioSource>();
        tempPlayer.loop = true;

        soundPlayers = new List<AudioSource>();
    }

    void Update()
    {
        OnMusicOnOff();
        UpdateSoundPlayer();
        OnMusicExhange();
    }

    private void OnMusicOnOff()
    {
        if (musicPlayer.volume < musicVolume)
            musicPlayer.volume = Mathf.Clamp(musicPlayer.volume + Time.deltaTime / exchangeDuration, 0, 1);
        else if (musicPlayer.volume > musicVolume)
            musicPlayer.volume = Mathf.Clamp(musicPlayer.volume - Time.deltaTime / exchangeDuration, 0, 1);
    }

    /// <summary>
    /// Playing effects ease toward soundVolume; a finished source gets its clip cleared, which
    /// frees it for PlayOneSound and stops it matching in the IfNotPlaying and Stop lookups.
    /// </summary>
    private void UpdateSoundPlayer()
    {
        foreach (AudioSource player in soundPlayers)
        {
            if (player.isPlaying)
            {
                if (player.volume < soundVolume)
                    player.volume = Mathf.Clamp(player.volume + Time.deltaTime / exchangeDuration, 0f, 1f);
                else if (player.volume > soundVolume)
                    player.volume = Mathf.Clamp(player.volume - Time.deltaTime / exchangeDuration, 0f, 1f);
            }
            else
                player.clip = null;
        }
    }

    /// <summary>
    /// While tempPlayer has a clip it rises one step per frame and TurnMusicOff fades the old track
    /// out; at full volume the sources swap roles, the old one is stopped and cleared, and
    /// TurnMusicOn restores the target. Both calls also save the music volume.
    /// </summary>
    private AudioSource OnMusicExhange()
    {
        if (tempPlayer.clip != null)
        {
            if (tempPlayer.volume < 1)
            {
                tempPlayer.volume = Mathf.Clamp(tempPlayer.volume + Time.deltaTime / exchangeDuration, 0f, 1f);
                TurnMusicOff();
            }
            else
            {
                AudioSource fadedIn = tempPlayer;
                tempPlayer = musicPlayer;
                musicPlayer = fadedIn;

                tempPlayer.Stop();
                tempPlayer.clip = null;
                TurnMusicOn();
            }
        }
        
        return musicPlayer;
    }

    public AudioSource Play(GameClip clip)
    {
        if(IsMusic(clip))
            return ExchangeMusic(clip);
        return PlayOneSound(clip, false);
    }

    /// <summary>
    /// Effects only ever enter the pool through PlayOneSound, so a music clip finds no match here
    /// and goes on to Play.
    /// </summary>
    public AudioSource PlayIfNotPlaying(GameClip clip)
    {

        foreach (AudioSource player in soundPlayers)
        {
            if (player.clip == this[clip])
                return player;
        }
        return Play(clip);
    }

    public AudioSource PlayLoop(GameClip clip)
    {
        if (IsMusic(clip))
            return Play(clip);
        return PlayOneSound(clip, true);
    }

    public AudioSource PlayLoopIfNotPlaying(GameClip clip)
    {
        foreach (AudioSource player in soundPlayers)
        {
            if (player.clip == this[clip])
                return player;
        }
        return PlayLoop(clip);
    }

    /// <summary>
    /// Stops only the first source holding the clip; other copies of the same effect keep playing.
    /// </summary>
    public void Stop(GameClip clip)
    {
        foreach (AudioSource player in soundPlayers)
        {
            if (player != null && player.clip == this[clip])
            {
                player.Stop();
                player.clip = null;
                break;
            }
        }
    }

    public void TurnMusicOn()
    {
        SetMusicVolume(1);
    }

    public void TurnMusicOff()
    {
        SetMusicVolume(0);
    }

    public void TurnSoundOn()
    {
        SetSoundVolume(1);
        if (OnSoundChanged != null)
            OnSoundChanged(1);
    }

    public void TurnSoundOff()
    {
        SetSoundVolume(0);
        if (OnSoundChanged != null)
            OnSoundChanged(0);
    }

    private void SetMusicVolume(float volume)
    {
        musicVolume = volume;
        PlayerPrefs.SetFloat(MusicVolumeKey, volume);
    }

    private void SetSoundVolume(float volume)
    {
        soundVolume = volume;
        PlayerPrefs.SetFloat(SoundVolumeKey, volume);
    }

    /// <summary>
    /// The current clip again does nothing. With no current clip or music muted the new clip goes
    /// straight onto musicPlayer; otherwise it starts on tempPlayer at volume 0, so menu music at 1
    /// followed by Play(BattleBackground01) crossfades over about exchangeDuration seconds.
    /// </summary>
    private AudioSource ExchangeMusic(GameClip clip)
    {
        if (this[clip] != musicPlayer.clip)
        {
            if (musicPlayer.clip == null || musicVolume == 0)
            {
                musicPlayer.clip = this[clip];
                if (!musicPlayer.isPlaying)
                    musicPlayer.Play();
            }
            else
            {
              
                tempPlayer.volume = 0;
                tempPlayer.clip = this[clip];
                tempPlayer.Play();
            }
        }
        
        return musicPlayer;
    }

    /// <summary>
    /// Takes the first source with no clip, or adds a new AudioSource and keeps it in the pool,
    /// which never shrinks; effects start directly at soundVolume without a fade-in.
    /// </summary>
    private AudioSource PlayOneSound(GameClip clip, bool loop)
    {
        AudioSource findOne = null;
        foreach (AudioSource player in soundPlayers)
        {
            if (player.clip == null)
            {
                findOne = player;
                break;
            }
        }
        if (findOne == null)
        {
            findOne = gameObject.AddComponent<AudioSource>();
            soundPlayers.Add(findOne);
        }
        findOne.clip = this[clip];
        findOne.volume = soundVolume;
        findOne.loop = loop;
        findOne.Play();

        return findOne;
    }

    private bool IsMusic(GameClip clip)
    {
        // Compares enum values, so values 0 to 2 count as music, and None at -1 does too.
        return (int)clip <= (int)GameClip.BattleBackground02;
    }
}
