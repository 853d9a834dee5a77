/*
 * Plays one clip repeatedly with random gaps, scheduled on the audio DSP clock.
 */
using UnityEngine;

public class SfxPlayer : MonoBehaviour
{   
    public AudioClip audioCip;
    private AudioSource audioSource;

    void Start(){
        audioSource = GetComponent<AudioSource>();
        audioSource.clip = audioCip;
    }

    public void Play(double delayTime){
        audioSource.PlayScheduled(AudioSettings.dspTime + delayTime);
    }

    // Update is called once per frame
    void Update()
    {
        if(!audioSource.isPlaying)
        {
            // Integer Random.Range excludes 30, so the delay is 1 to 29 whole seconds.
            Play(Random.Range(1, 30));
        }
    }
}
