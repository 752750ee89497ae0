/*
 * Plays the scene's named sounds. Awake gives each Sound an AudioSource of its own on this object,
 * set from the Sound's clip, volume, pitch and loop; Play and GetTimer find a sound by name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public Sound[] sounds;

    void Awake()
    {
        foreach (Sound sound in sounds)
        {
            sound.source = gameObject.AddComponent<AudioSource>();
            sound.source.clip = sound.clip;
            sound.source.volume = sound.volume;
            sound.source.pitch = sound.pitch;
            sound.source.loop = sound.loop;
        }
    }

    public void Play(string name)
    {
        System.Array.Find(sounds, sound => sound.name == name).source.Play();
    }

    public float GetTimer(string name)
    {
        return System.Array.Find(sounds, sound => sound.name == name).source.time;
    }
}
