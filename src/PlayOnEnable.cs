/*
 * Plays the attached AudioSource each time the object is enabled, and logs a warning when there is
 * none.
 */
using UnityEngine;

public class PlayOnEnable : MonoBehaviour
{
    private void OnEnable()
    {
        AudioSource audioSource = GetComponent<AudioSource>();

        if(audioSource == null)
        {
            Debug.LogWarning("[" + this + "] AudioSource is null.");
            return;
        }

        audioSource.Play();
    }
}
