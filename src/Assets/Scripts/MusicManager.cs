/*
 * Plays the soundtracks one after another in random order, with looping off, and avoids picking
 * the previous track again when more than one exists.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
    public AudioClip[] soundtracks;
    private AudioSource audioSource;

    void Start(){

        audioSource = GetComponent<AudioSource>();
        audioSource.loop = false;
    }

    AudioClip RandomTrack(){
        AudioClip next = null;

            // Random.Range with ints excludes the upper bound, so every index is valid, but
            // soundtracks must not be empty.
            next = soundtracks[Random.Range(0, soundtracks.Length)];

            while(next == audioSource.clip && soundtracks.Length > 1)
            {
                next = soundtracks[Random.Range(0, soundtracks.Length)];
            }

        return next;
    }

    // Update is called once per frame
    void Update()
    {
        if(!audioSource.isPlaying)
        {
            audioSource.clip = RandomTrack();
            audioSource.Play();
        }
    }
}
