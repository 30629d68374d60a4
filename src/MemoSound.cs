/*
 * Plays one-shot clips on the memo's AudioSource, either a given clip or one found by name in
 * allClips.
 */
using System.Collections.Generic;
using UnityEngine;

public class MemoSound : MemoComponent
{
    [SerializeField]
    private AudioSource source;

    [SerializeField]
    private List<AudioClip> allClips;

    public void PlayByName(string soundClipName)
    {
        if (allClips == null || string.IsNullOrEmpty(soundClipName))
        {
            return;
        }

        // Plays the first clip whose name matches exactly. If no name matches, or the name is
        // empty, nothing plays.
        foreach (AudioClip clip in allClips)
        {
            if (clip.name == soundClipName)
            {
                PlayClip(clip);
                break;
            }
        }
    }

    public void PlayClip(AudioClip clip)
    {
        if (clip == null)
        {
            return;
        }

        source.PlayOneShot(clip);
    }
}
