/*
 * Plays game audio through two AudioSources that Awake adds to this object: one loops background
 * music, the other plays one effect at a time. Clips are loaded from Resources on first use and
 * cached in clips by the requested name, and effects, clicks and music share that cache. Awake
 * restores both volumes from PlayerPrefs through their setters, which save them back; the effects
 * volume is also raised as onSoundFXChanged. PlayTelephoneEffect sets inTelephone so PlayEffect is
 * ignored until the telephone clip's length has passed. StartCinematik saves the music clip that
 * StopCinematik later restores.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first AudioManager to wake; a later one leaves it as is but still adds its own
    /// sources.
    /// </summary>
    public static AudioManager instance;
    private AudioSource backgroundMusic;
    private AudioSource soundEffects;
    private AudioClip savedMusicClip;

    /// <summary>
    /// Keyed by the name callers pass, not the path, so a name first loaded by PlayEffect is reused
    /// by ChangeBackgroundSound whatever folder it came from. A name that loads nothing is stored
    /// as null and is not searched again.
    /// </summary>
    public Dictionary<string, AudioClip> clips;

    public delegate void OnSoundFXChanged(float volume);
    public event OnSoundFXChanged onSoundFXChanged;

    #region Names for Effect sound
    // НЕ МОДИФИЦИРОВАТЬ!!!
    private Dictionary<string, string[]> effectData = new Dictionary<string, string[]>();
    #endregion

    /// <summary>
    /// While true, PlayEffect returns at once; cleared by the Invoke that PlayTelephoneEffect
    /// schedules.
    /// </summary>
    private bool inTelephone = false;

    private float soundFX;
    public float SoundFX
    {
        get { return soundFX; }
        set
        {
            soundFX = value;
            // The source must already exist here, which is why Awake adds the sources before
            // setting either volume.
            PlayerPrefs.SetFloat("SoundFX", soundFX);
            soundEffects.volume = soundFX;

            // Listeners get the value after it has been saved and applied to the source.
            if (onSoundFXChanged != null) onSoundFXChanged(soundFX);
        }
    }

    private float music;
    public float Music
    {
        get { return music; }
        set
        {
            music = value;
            PlayerPrefs.SetFloat("BackgroundMusic", music);
            backgroundMusic.volume = music;
        }
    }

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        // Created before the volume properties below, whose setters write to these sources.
        backgroundMusic = gameObject.AddComponent<AudioSource>();
        soundEffects = gameObject.AddComponent<AudioSource>();

        // With no saved key, as on first run, the volume starts at 0.5, and the setter then saves
        // that default.
        if (PlayerPrefs.HasKey("BackgroundMusic"))
        {
            Music = PlayerPrefs.GetFloat("BackgroundMusic");
        }
        else
        {
            Music = 0.5f;
        }

        if (PlayerPrefs.HasKey("SoundFX"))
        {
            SoundFX = PlayerPrefs.GetFloat("SoundFX");
        }
        else
        {
            SoundFX = 0.5f;
        }

        if (clips == null)
            clips = new Dictionary<string, AudioClip>();
    }

    public void PlayEffectFromFolder(string nameOfFolder)
    {
        // Does nothing while any effect is still playing, so a folder pick never cuts off the
        // current effect.
        if (!soundEffects.isPlaying)
        {
            if (effectData.ContainsKey(nameOfFolder))
            {
                string[] folder = effectData[nameOfFolder];
                // Random.Range with ints excludes the upper bound: for a folder of 3 names the
                // index is 0, 1 or 2.
                PlayEffect(folder[Random.Range(0, folder.Length)]);
            }
            else
            {
                Debug.LogError("Error folder doesn't exist!!!");
            }
        }
    }

    public void PlayBackgroundFromFolder(string nameOfFolder)
    {
        if (effectData.ContainsKey(nameOfFolder))
        {
            string[] folder = effectData[nameOfFolder];
            // Unlike the effect version, this replaces music that is playing, unless the pick is
            // the current clip.
            ChangeBackgroundSound(folder[Random.Range(0, folder.Length)]);
        }
        else
        {
            Debug.LogError("Error folder doesn't exist!!!");
        }
    }

    public void PlayTelephoneEffect(string name)
    {
        if (!inTelephone)
        {
            PlayEffect(name);

            // A name with no clip found plays nothing, so there is no length to block others for.
            if (soundEffects.clip == null)
                return;

            // For the clip's length in seconds other effects are ignored; for example, a 2.5 s
            // ring blocks PlayEffect for 2.5 s.
            inTelephone = true;
            Invoke("PlayTelephoneEffectOff", soundEffects.clip.length);
        }
    }

    /// <summary>
    /// Invoke calls this by its name string, so a rename must change the string in
    /// PlayTelephoneEffect too.
    /// </summary>
    public void PlayTelephoneEffectOff()
    {
        inTelephone = false;
    }

    /// <summary>
    /// Unlike PlayEffect, this does not check inTelephone, so a click can replace a telephone clip.
    /// </summary>
    public void PlayClick()
    {
        string audioName = "Click";

        if (clips == null)
            clips = new Dictionary<string, AudioClip>();

        if (!clips.ContainsKey(audioName))
        {
            // Looked up in Effects, then BackgroundSounds; a miss in both caches null.
            AudioClip clip = (AudioClip)Resources.Load("Music/Effects/Click");
            if (clip == null)
            {
                clip = (AudioClip)Resources.Load("Music/BackgroundSounds/Click");
            }

            clips.Add(audioName, clip);
        }

        // A different clip is swapped in and started; the same clip is restarted only once it has
        // stopped, so rapid clicks don't cut each other off.
        if (soundEffects.clip != clips[audioName])
        {
            soundEffects.clip = clips[audioName];
            soundEffects.loop = false;
            soundEffects.Play();
        }
        else if (!soundEffects.isPlaying)
        {
            soundEffects.clip = clips[audioName];
            soundEffects.loop = false;
            soundEffects.Play();
        }
    }

    /// <summary>
    /// Looks the clip up in Effects, Effects/Soldier and then Background, caches the result under
    /// name and plays it on the effects source, replacing whatever effect was playing.
    /// </summary>
    public void PlayEffect(string name, bool loop = false)
    {
        if (string.IsNullOrEmpty(name))
            return;

        if (!inTelephone)
        {
            if (clips == null)
                clips = new Dictionary<string, AudioClip>();

            if (!clips.ContainsKey(name))
            {
                AudioClip clip = (AudioClip)Resources.Load("Music/Effects/" + name);

                if (clip == null)
                {
                    clip = (AudioClip)Resources.Load("Music/Effects/Soldier/" + name);
                    if(clip == null)
                    {
                        clip = (AudioClip)Resources.Load("Music/Background/" + name);
                    }
                }

                clips.Add(name, clip);
            }

            // Example: calling PlayEffect("A") again while A plays leaves it running; once A has
            // ended, the call plays it again, and only then is loop applied.
            if (soundEffects.clip != clips[name])
            {
                soundEffects.clip = clips[name];
                soundEffects.loop = loop;
                soundEffects.Play();
            }
            else if (!soundEffects.isPlaying)
            {
                soundEffects.clip = clips[name];
                soundEffects.loop = loop;
                soundEffects.Play();
            }
        }
    }

    public void StopEffect()
    {
        // The clip stays assigned, so a later call for the same name takes the restart branch.
        if (soundEffects.clip != null)
        {
            soundEffects.loop = false;
            soundEffects.Stop();
        }
    }

    public void StopEffect(string audioStop)
    {
        // Compares with the clip's asset name, which for Resources loads is the file name, so it
        // matches a name passed to PlayEffect without a folder part.
        if (soundEffects.clip != null && soundEffects.clip.name == audioStop)
        {
            soundEffects.loop = false;
            soundEffects.Stop();
        }
    }

    /// <summary>
    /// Loads only from Music/Background and always loops; the same clip already playing is left
    /// running.
    /// </summary>
    public void ChangeBackgroundSound(string backSound)
    {
        if (clips == null)
            clips = new Dictionary<string, AudioClip>();

        if (!clips.ContainsKey(backSound))
        {
            AudioClip clip = (AudioClip)Resources.Load("Music/Background/" + backSound);
            clips.Add(backSound, clip);
        }

        if (backgroundMusic.clip != clips[backSound])
        {
            backgroundMusic.clip = clips[backSound];
            backgroundMusic.loop = true;
            backgroundMusic.Play();
        }
        else if (!backgroundMusic.isPlaying)
        {
            // Same clip but stopped, as after StopBackgroundMusic: Play starts it again from the
            // beginning.
            backgroundMusic.loop = true;
            backgroundMusic.Play();
        }
    }

    public void StopBackgroundMusic()
    {
        if (backgroundMusic.clip != null)
        {
            backgroundMusic.Stop();
        }
    }

    public void StartCinematik()
    {
        // Saved before ChangeBackgroundSound replaces the clip.
        savedMusicClip = backgroundMusic.clip;
        ChangeBackgroundSound("HELLO IT Cinematic 2");
        // Set after ChangeBackgroundSound, which turns loop on, so the cinematic plays once and
        // then stops.
        backgroundMusic.loop = false;
    }

    public void StopCinematik()
    {
        // Restarts the saved clip from its beginning. Before any StartCinematik, savedMusicClip is
        // null.
        backgroundMusic.clip = savedMusicClip;
        backgroundMusic.loop = true;
        backgroundMusic.Play();
    }
}
