/*
 * Plays clips from a shared array through one of several audio sources, reached through a static
 * instance that is set in Start.
 */
using UnityEngine;
using DG.Tweening;

public class Sound : MonoBehaviour {
    static Sound own;
    public AudioClip[] sounds;
    public AudioSource[] auSources;
    public static Sound instance
    {
        get
        {
            return own;
        }
    }

    void Start () {
        own = this;
    }

    public void soundAt(int index, float vol = 0.5f, int sourceIndex = 0, bool reStart = true)
    {
        AudioSource source = auSources[sourceIndex];
        // With reStart false, a source that is already playing keeps its current clip and volume.
        if (!reStart && source.isPlaying)
        {
            return;
        }
        source.volume = vol;
        source.clip = sounds[index];
        source.Play();
    }
  
}
