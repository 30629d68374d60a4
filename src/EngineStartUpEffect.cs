/*
 * Plays the AudioSource's current clip once, then swaps to engineLoopSound and loops it.
 */
using UnityEngine;
using System.Collections;

public class EngineStartUpEffect : MonoBehaviour {

    public AudioClip engineLoopSound;
    AudioSource source;

    public void PlayStartUp()
    {
        // The coroutine uses the source fetched here, so the routine only works when started
        // through PlayStartUp.
        source = GetComponent<AudioSource>();
        StartCoroutine(StartUpRoutine());
    }

    IEnumerator StartUpRoutine()
    {
        source.Play();
        source.loop = false;
        while (source.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        source.clip = engineLoopSound;
        source.loop = true;
        source.Play();
    }
}
