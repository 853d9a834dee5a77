/*
 * Keeps the first VolumeManager across scenes. After each scene load it reads every mixer volume
 * through AudioManager and writes it back, reapplying the current levels.
 */
using UnityEngine.SceneManagement;
using UnityEngine.Audio;
using UnityEngine;

public class VolumeManager : MonoBehaviour
{
  public static VolumeManager instance;


  public AudioManager audioManager;
  public AudioMixer audioMixer;

  void Awake()
  {
    // Later instances neither take the static slot nor subscribe to sceneLoaded.
    if (instance == null)
    {
      instance = this;
      DontDestroyOnLoad(gameObject);
      SceneManager.sceneLoaded += OnSceneLoaded;
    }
  }

  public void OnSceneLoaded(Scene s, LoadSceneMode m)
  {
    float v;
    audioManager.GetMasterVolume(out v);
    audioManager.SetMasterVolume(v);

    audioManager.GetMusicVolume(out v);
    audioManager.SetMusicVolume(v);

    audioManager.GetSfxVolume(out v);
    audioManager.SetSfxVolume(v);

    audioManager.GetUISfxVolume(out v);
    audioManager.SetUISfxVolume(v);
  }
}
