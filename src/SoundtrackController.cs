using System.Collections.Generic;
using UnityEngine;

public class SoundtrackController : MonoBehaviour
{
    public List<AudioClip> Clips;
    public AudioSource sound;
    public float WaitTime;
    private float timer;
    private int index;

    public void Start()
    {
        // Clips must hold at least one clip or this throws.
        sound.clip = Clips[0];
        sound.Play();
    }

    public void Update()
    {
        // While the clip plays this moves to the next clip each frame until the last, which then
        // loops; timer is never increased here.
        if (timer <= WaitTime && sound.isPlaying)
        {
            index++;

            if (index < Clips.Count )
            {
                sound.clip = Clips[index];
                sound.Play();
                sound.loop = true;
                timer = 0.0f;
            }
        }
    }

    public void StopSound()
    {
        sound.Stop();
    }

    public void ResetSound()
    {
        index = 0;
        timer = 0.0f;
        // The reset starts again from the first clip and loops it.
        sound.clip = Clips[index];
        sound.Play();
        sound.loop = true;
    }
}
