/*
 * Plays the game's one-shot sounds from a single AudioController object that survives scene loads.
 * Callers reach it through Instance, which makes the object on first use. Each public Sound method
 * passes its own clip to Play. Play checks GameManager.key_sound on every call and plays nothing
 * unless it is 1. All sounds share the one AudioSource added in Awake, so there is no per-sound
 * volume or channel.
 */
using UnityEngine;

/// <summary>
/// Plays the game's sounds. It lives across scenes and makes itself on first use. Each sound plays
/// its own clip, and only while sound is on (GameManager.key_sound == 1).
/// </summary>
public class AudioController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it always points at the controller that woke most recently.
    /// </summary>
    static AudioController instance;

    public static AudioController Instance
    {
        get
        {
            // AddComponent runs Awake before it returns, so instance, DontDestroyOnLoad and the
            // AudioSource are already set up here. The assignment stores the same component a
            // second time.
            if (instance == null)
            {
                instance = new GameObject("AudioController").AddComponent<AudioController>();
            }
            return instance;
        }
    }

    AudioSource audioSource;
    /// <summary>
    /// This code never assigns the clips. Each clip has exactly one public method below that plays
    /// it, so adding a sound means adding a field and a matching method.
    /// </summary>
    public AudioClip soundButtonAll, soundCoin, soundCrossBow, soundDiamond, soundHeroDemonAtk1,
        soundHeroDemonAtk2, soundHeroDemonSkill, soundHeroMiranaAtk1, soundHeroMiranaSkill, soundHeroMissAtk1,
        soundHeroOmniAtk1, soundHeroOmniAtk2, soundHeroOmniSkill, soundHeroPandaAtk1, soundHeroPandaAtk2,
        soundHeroPandaSkill, soundHeroRexxaAtk1, soundHeroRexxaAtk2, soundHeroRexxaSkill, soundHeroRylaiAtk1,
        soundHeroRylaiAtk2, soundHeroRylaiSkill, soundHeroTraxexAtk1, soundHeroTraxexAtk2, soundHeroTraxexSkill,
        soundHeroWinAtk1, soundHeroWinAtk2, soundHeroWinSkill, soundHeroYurAtk1, soundHeroYurAtk2, soundHeroYurSkill,
        soundHeroZeusAtk1, soundHeroZeusAtk2, soundHeroZeusSkill, soundLose, soundSuccess, soundVoiceDemon,
        soundVoiceMirana, soundVoiceMiss, soundVoiceOmni, soundVoicePanda, soundVoiceRexxa, soundVoiceRylai,
        soundVoiceTraxex, soundVoiceWin, soundVoiceYur, soundVoiceZeus, soundWin;

    void Awake()
    {
        instance = this;
        // Keeps the object, its source and its clips when a new scene loads, so one controller
        // serves every scene.
        DontDestroyOnLoad(gameObject);
        audioSource = gameObject.AddComponent<AudioSource>();
    }

    void Play(AudioClip clip)
    {
        // Any other value of key_sound, 0 or otherwise, silences the call without queuing the
        // sound.
        if (GameManager.key_sound == 1)
        {
            // PlayOneShot starts the clip over any sounds still playing on the same source instead
            // of cutting them off, so overlapping hits and voices all play.
            audioSource.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Every method below has this one-line shape and plays only its own field.
    /// </summary>
    public void SoundButtonAll() { Play(soundButtonAll); }
    public void SoundCoin() { Play(soundCoin); }
    public void SoundCrossBow() { Play(soundCrossBow); }
    public void SoundDiamond() { Play(soundDiamond); }
    public void SoundHeroDemonAtk1() { Play(soundHeroDemonAtk1); }
    public void SoundHeroDemonAtk2() { Play(soundHeroDemonAtk2); }
    public void SoundHeroDemonSkill() { Play(soundHeroDemonSkill); }
    public void SoundHeroMiranaAtk1() { Play(soundHeroMiranaAtk1); }
    public void SoundHeroMiranaSkill() { Play(soundHeroMiranaSkill); }
    public void SoundHeroMissAtk1() { Play(soundHeroMissAtk1); }
    public void SoundHeroOmniAtk1() { Play(soundHeroOmniAtk1); }
    public void SoundHeroOmniAtk2() { Play(soundHeroOmniAtk2); }
    public void SoundHeroOmniSkill() { Play(soundHeroOmniSkill); }
    public void SoundHeroPandaAtk1() { Play(soundHeroPandaAtk1); }
    public void SoundHeroPandaAtk2() { Play(soundHeroPandaAtk2); }
    public void SoundHeroPandaSkill() { Play(soundHeroPandaSkill); }
    public void SoundHeroRexxaAtk1() { Play(soundHeroRexxaAtk1); }
    public void SoundHeroRexxaAtk2() { Play(soundHeroRexxaAtk2); }
    public void SoundHeroRexxaSkill() { Play(soundHeroRexxaSkill); }
    public void SoundHeroRylaiAtk1() { Play(soundHeroRylaiAtk1); }
    public void SoundHeroRylaiAtk2() { Play(soundHeroRylaiAtk2); }
    public void SoundHeroRylaiSkill() { Play(soundHeroRylaiSkill); }
    public void SoundHeroTraxexAtk1() { Play(soundHeroTraxexAtk1); }
    public void SoundHeroTraxexAtk2() { Play(soundHeroTraxexAtk2); }
    public void SoundHeroTraxexSkill() { Play(soundHeroTraxexSkill); }
    public void SoundHeroWinAtk1() { Play(soundHeroWinAtk1); }
    public void SoundHeroWinAtk2() { Play(soundHeroWinAtk2); }
    public void SoundHeroWinSkill() { Play(soundHeroWinSkill); }
    public void SoundHeroYurAtk1() { Play(soundHeroYurAtk1); }
    public void SoundHeroYurAtk2() { Play(soundHeroYurAtk2); }
    public void SoundHeroYurSkill() { Play(soundHeroYurSkill); }
    public void SoundHeroZeusAtk1() { Play(soundHeroZeusAtk1); }
    public void SoundHeroZeusAtk2() { Play(soundHeroZeusAtk2); }
    public void SoundHeroZeusSkill() { Play(soundHeroZeusSkill); }
    public void SoundLose() { Play(soundLose); }
    public void SoundSuccess() { Play(soundSuccess); }
    public void SoundVoiceDemon() { Play(soundVoiceDemon); }
    public void SoundVoiceMirana() { Play(soundVoiceMirana); }
    public void SoundVoiceMiss() { Play(soundVoiceMiss); }
    public void SoundVoiceOmni() { Play(soundVoiceOmni); }
    public void SoundVoicePanda() { Play(soundVoicePanda); }
    public void SoundVoiceRexxa() { Play(soundVoiceRexxa); }
    public void SoundVoiceRylai() { Play(soundVoiceRylai); }
    public void SoundVoiceTraxex() { Play(soundVoiceTraxex); }
    public void SoundVoiceWin() { Play(soundVoiceWin); }
    public void SoundVoiceYur() { Play(soundVoiceYur); }
    public void SoundVoiceZeus() { Play(soundVoiceZeus); }
    public void SoundWin() { Play(soundWin); }
}
