/*
 * Plays sounds through one AudioSource, each method swapping in a clip and restarting playback, so
 * a new sound cuts off the one playing. Footsteps pick a random clip from their array, jump and
 * punch share sounds[0], and dash uses sounds[1].
 */
using UnityEngine;

public class PlayerAnimationSounds : MonoBehaviour
{
    AudioSource animationSoundPlayer;

    [SerializeField]
    AudioClip[] footsteps;
    [SerializeField]
    AudioClip[] sounds;

    // Start is called before the first frame update
    void Start()
    {
        animationSoundPlayer = GetComponent<AudioSource>();
        Debug.Log(animationSoundPlayer);
    }

    void FootStepSound()
    {
        animationSoundPlayer.clip = RandomSounds(footsteps);
        animationSoundPlayer.Play();
    }

    void JumpSound()
    {
        animationSoundPlayer.clip = sounds[0];
        animationSoundPlayer.Play();
    }

    void PunchSound()
    {
        animationSoundPlayer.clip = sounds[0];
        animationSoundPlayer.Play();
    }

    void Dash()
    {
        animationSoundPlayer.clip = sounds[1];
        animationSoundPlayer.Play();
    }

    void Dance()
    {
        // Replays whichever clip was last assigned.
        animationSoundPlayer.Play();
    }

    AudioClip RandomSounds(AudioClip[] soundArray)
    {
        // The int overload of Random.Range excludes the upper bound, so any index from 0 to
        // Length-1 can be picked; an empty array throws.
        return soundArray[Random.Range(0, soundArray.Length)];

    }
}
