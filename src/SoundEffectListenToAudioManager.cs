using UnityEngine;

public class SoundEffectListenToAudioManager : MonoBehaviour
{
    private AudioSource mySource;
    public Type type;

    public enum Type { soundFX,music}
    // Start is called before the first frame update
    private void Start()
    {
        mySource = GetComponent<AudioSource>();

        if (type == Type.soundFX)
        {
            // GetFloat returns 0 for a missing key. AudioManager.Awake writes both keys first.
            ChangeValue(PlayerPrefs.GetFloat("SoundFX"));
        }
        else
        {
            ChangeValue(PlayerPrefs.GetFloat("BackgroundMusic"));
        }
        // Only effects follow the effects volume event. AudioManager raises no event for music.
        if (type == Type.soundFX)
            AudioManager.instance.onSoundFXChanged += ChangeValue;
    }

    void ChangeValue(float soundValue)
    {
        mySource.volume = soundValue;
    }


}
