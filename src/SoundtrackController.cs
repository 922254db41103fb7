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
        // Once a clip has played for WaitTime of game time this moves to the next clip, until the
        // last, which then loops.
        timer += Time.deltaTime;
        if (timer >= WaitTime && sound.isPlaying)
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
