/*
 * Fills the four volume sliders from the AudioManager at Start, searching the scene for a manager
 * if none is assigned. Each getter writes into the shared volume variable through an out parameter
 * before the matching slider is set. If no manager is found, the sliders keep their current
 * values.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioSettingsUIController : MonoBehaviour
{
    public AudioManager audioManager;
    public Slider masterSlider;
    public Slider sfxSlider;
    public Slider musicSlider;
    public Slider uiSfxSlider;

    // Start is called before the first frame update
    void Start()
    {
        if (audioManager == null)
        {
            audioManager = FindObjectOfType<AudioManager>();
        }

        if (audioManager != null)
        {
            float volume;
            audioManager.GetMasterVolume(out volume);
            masterSlider.value = volume;

            audioManager.GetMusicVolume(out volume);
            musicSlider.value = volume;

            audioManager.GetSfxVolume(out volume);
            sfxSlider.value = volume;

            audioManager.GetUISfxVolume(out volume);
            uiSfxSlider.value = volume;
        }
    }
}
