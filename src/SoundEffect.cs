/*
 * Binds a UI Slider on this object to one of AudioManager's volumes, chosen by type. Start copies
 * the current volume into the slider, and each later slider change is written back through the
 * property, which saves it to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundEffect : MonoBehaviour
{
    private Slider slider;
    public Type type;

    public enum Type { soundFX, music }
    // Start is called before the first frame update
    private void Start()
    {
        slider = GetComponent<Slider>();

        switch (type)
        {
            case Type.soundFX:
                {
                    // AudioManager.instance must already be set here, which its Awake does.
                    slider.value = AudioManager.instance.SoundFX;
                    break;
                }
            case Type.music:
                {
                    slider.value = AudioManager.instance.Music;
                    break;
                }
            default:
                break;
        }

        // Added after the first value is set, so that assignment is not written back.
        slider.onValueChanged.AddListener((float value) => { ChangeValue(); });
    }

    private void ChangeValue()
    {
        switch (type)
        {
            case Type.soundFX:
                {
                    AudioManager.instance.SoundFX = slider.value;
                    break;
                }
            case Type.music:
                {
                    AudioManager.instance.Music = slider.value;
                    break;
                }
            default:
                break;
        }
    }
}
