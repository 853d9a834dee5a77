/*
 * Converts linear slider values to decibels for four exposed AudioMixer parameters and back. Each
 * setter writes 20·log10(v), and each getter reads the parameter and applies 10^(dB/20).
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioManager : MonoBehaviour
{
    public AudioMixer mixer;

    public void SetMasterVolume(float v){
        mixer.SetFloat("_masterVolume", GetValue(v));
    }

    public void SetSfxVolume(float v){
        mixer.SetFloat("_sfxVolume", GetValue(v));
    }

    public void SetUISfxVolume(float v){
        mixer.SetFloat("_uisfxVolume", GetValue(v));
    }

    public void SetMusicVolume(float v){
        mixer.SetFloat("_musicVolume", GetValue(v));
    }

    /// <summary>
    /// Linear to decibels: 1 gives 0 dB, 0.5 gives about -6.02 dB, and 0 gives negative infinity.
    /// </summary>
    private float GetValue(float v){
        return Mathf.Log10(v) * 20f;
    }

    public void GetMasterVolume(out float v){
        mixer.GetFloat("_masterVolume", out v);
        // This inverts GetValue, so -6.02 dB reads back as about 0.5.
        v = Mathf.Pow(10f, v / 20f);
    }

    public void GetSfxVolume(out float v){
        mixer.GetFloat("_sfxVolume", out v);
        v = Mathf.Pow(10f, v / 20f);
    }

    public void GetUISfxVolume(out float v){
        mixer.GetFloat("_uisfxVolume", out v);
        v = Mathf.Pow(10f, v / 20f);
    }

    public void GetMusicVolume(out float v){
        mixer.GetFloat("_musicVolume", out v);
        v = Mathf.Pow(10f, v / 20f);
    }
}
