using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Wraps one pooled AudioSource on its own GameObject under the scene root. While claimed, the pool
/// will not hand it out even if it is silent.
/// </summary>
public class AudioSourceHandle {
    private AudioSource source;
    private bool claimed;

    public AudioSourceHandle(string name, SyrotiaAudioSceneRoot parent) {
        GameObject newGameObject = new GameObject(name);
        newGameObject.transform.parent = parent.transform;
        this.source = newGameObject.AddComponent<AudioSource>();
    }

    public void Claim() {
        this.claimed = true;
    }

    /// <summary>
    /// Releases the audiosourcehandle back into the pool, so it can be used again.
    /// </summary>
    public void ReleaseIntoPool() {
        this.claimed = false;
    }

    public bool IsClaimed() {
        return this.claimed;
    }

    public bool IsSourcePlaying() {
        return this.source.isPlaying;
    }

    public AudioSource GetSource() {
        return this.source;
    }
}

public class SyrotiaAudioSceneRoot : MonoBehaviour {
    public System.Action onAudioRootDestroy;

    /// <summary>
    /// Lets SyrotiaAudio drop its pool when the root is destroyed, since the pooled sources are its
    /// children and are destroyed with it.
    /// </summary>
    void OnDestroy() {
        if (onAudioRootDestroy != null) {
            onAudioRootDestroy();
        }
    }
}

public static class SyrotiaAudio {
    private static AudioMixer mainAudioMixer = null;
    private static Dictionary<string, AudioMixerGroup> mixerGroups = new Dictionary<string, AudioMixerGroup>(); //Groups cached by name.
    private static List<AudioSourceHandle> audioSourcePool = new List<AudioSourceHandle>();

    private static SyrotiaAudioSceneRoot _audioSceneRoot = null;
    /// <summary>
    /// Unity's == treats a destroyed root as null, so a new root is created on demand after a scene
    /// unload.
    /// </summary>
    private static SyrotiaAudioSceneRoot AudioSceneRoot {
        get {
            if (_audioSceneRoot == null) {
                Debug.Log("SyrotiaAudio: Creating audio scene root.");
                //Our root doesn't exist, create it.
                GameObject rootGO = new GameObject("AudioSceneRoot");
                _audioSceneRoot = rootGO.AddComponent<SyrotiaAudioSceneRoot>();
                _audioSceneRoot.onAudioRootDestroy += OnClearScene;
            }
            return _audioSceneRoot;
        }
    }

    /// <summary>
    /// The static constructor runs once, on first use of SyrotiaAudio. Groups missing at that point
    /// are never added to the cache.
    /// </summary>
    static SyrotiaAudio() {
        mainAudioMixer = Resources.Load<AudioMixer>("Internal/AudioMixerMain");
        if (mainAudioMixer == null) {
            Debug.LogError("SyrotiaAudio: Mixer was null! SyrotiaAudioMixing will not function properly.");
        }

        // A type looks up the group "<Type>_Public", except Master, which uses "Master". It is
        // cached under the bare type name.
        foreach (AudioMixerGroupType type in Enum.GetValues(typeof(AudioMixerGroupType))) {
            if (type == AudioMixerGroupType.None) {
                continue;
            }
            //Get a AudioMixerGroup for the type.
            string groupName = type.ToString() + "_Public";
            if (type == AudioMixerGroupType.Master) {
                groupName = type.ToString();
            }
            var groups = mainAudioMixer.FindMatchingGroups(groupName);
            if (groups.Length != 0) {
                //We found an AudioMixerGroup, store it in the dictionary.
                mixerGroups.Add(type.ToString(), groups[0]);
            } else {
                Debug.LogWarning("SyrotiaAudioMixing: No AudioMixerGroup named: " + groupName + ".");
            }
        }
        Debug.Log("SyrotiaAudio was initialized.");
    }

    /// <summary>
    /// Handles that callers still hold after this point refer to destroyed sources.
    /// </summary>
    private static void OnClearScene() {
        if (_audioSceneRoot != null) {
            _audioSceneRoot.onAudioRootDestroy -= OnClearScene;
            _audioSceneRoot = null;
        }
        audioSourcePool.Clear();
        Debug.Log("SyrotiaAudio: Cleaned up audio root.");
    }

    /// <summary>
    /// Resets the given source to its default settings.
    /// </summary>
    private static void ResetAudioSourceToDefault(AudioSource source) {
        if (source == null) {
            return;
        }

        source.mute = false;
        source.bypassEffects = false;
        source.bypassListenerEffects = false;
        source.bypassReverbZones = false;

        source.playOnAwake = false;
        source.loop = false;
        source.priority = 128;
        source.volume = 1f;
        source.pitch = 1f;
        source.panStereo = 0f; //Stereo mix. -1 left, 1 right.
        source.spatialBlend = 1f; //0 = 2D, 1f = 3D
        source.reverbZoneMix = 1.0f; //How much of the signal goes to the reverbzone when moved to the reverb zone. (Not reverbs that are moved around the scene with the callee) 
        // Pulls a reused source back under the root at its origin, undoing any parent or position
        // a caller set.
        source.transform.parent = AudioSceneRoot.transform;
        source.transform.localPosition = Vector3.zero;
    }

    public static void SetVolume(AudioMixerGroupType mixerGroup, float value, bool valueInDecibel = false) {
        SetVolume(mixerGroup.ToString(), value, valueInDecibel);
    }

    /// <summary>
    /// Sets the volume of the given AudioMixerGroup.
    /// This assumes volume value to be a 0-1 value, which then gets converted to a proper decibel value.
    /// To directly set a decibel value (from -80 to 20) directly, set the valueInDecibels bool to true.
    /// </summary>
    public static void SetVolume(string mixerGroupName, float value, bool valueInDecibel = false) {
        float volume = value;
        if (!valueInDecibel) {
            // This is 20*log10(value). For example, 1 gives 0 dB, 0.5 gives about -6.02 dB, and 10
            // gives 20 dB. A value of 0 gives negative infinity, which the clamp turns into -100.
            volume = (float)Math.Round(20 * (Math.Log(value) / Math.Log(10)), 9); //Converting back to decibel for audio mixer
        }
        volume = Mathf.Clamp(volume, -100f, 20f);
        // Expects an exposed mixer parameter named "<group>Volume", for example "MasterVolume".
        mainAudioMixer.SetFloat(mixerGroupName + "Volume", volume);
    }

    public static void SetPitch(AudioMixerGroupType mixerGroup, float newPitch) {
        SetPitch(mixerGroup.ToString(), newPitch);
    }

    /// <summary>
    /// Sets the pitch of the given AudioMixerGroup.
    /// Note: Changing the AudioMixerGroup pitch, requires the parameter to have been exposed in the target audiomixer.
    /// </summary>
    public static void SetPitch(string mixerGroupName, float newPitch) {
        // The parameter name is "<group>Pitch", for example "MasterPitch".
        mainAudioMixer.SetFloat(mixerGroupName + "Pitch", newPitch);
    }

    public static AudioMixerGroup GetMixerGroup(AudioMixerGroupType mixerGroup) {
        return GetMixerGroup(mixerGroup.ToString());
    }

    /// <summary>
    /// Gets the AudioMixerGroup based on the enum type value.
    /// </summary>
    public static AudioMixerGroup GetMixerGroup(string mixerGroupName) {
        // Enum names hit the cache and return the "_Public" group. Any other name is searched in
        // the mixer on every call and is not cached.
        if (mixerGroups.ContainsKey(mixerGroupName)) {
            //Return the cached value.
            return mixerGroups[mixerGroupName];
        } else {
            //Find the group.
            var groups = mainAudioMixer.FindMatchingGroups(mixerGroupName);
            if (groups.Length >= 1) {
                //Return the first group we found.
                return groups[0];
            } else {
                Debug.LogError("SyrotiaAudioMixing: Could not find an AudioMixerGroup: " + mixerGroupName + ".");
                return null;
            }
        }
    }

    //Returns an inactive audiosource from the audiosource pool.
    private static AudioSourceHandle GetHandle() {
        AudioSourceHandle targetHandle;

        // A source is reusable only when it is both silent and unclaimed. The pool only grows, and
        // it is emptied only when the root is destroyed.
        foreach (AudioSourceHandle handle in audioSourcePool) {
            if (!handle.IsSourcePlaying() && !handle.IsClaimed()) {
                ResetAudioSourceToDefault(handle.GetSource());
                return handle;
            }
        }

        //Couldn't find a source, so create one.
        targetHandle = new AudioSourceHandle("AudioSource" + audioSourcePool.Count, AudioSceneRoot);
        audioSourcePool.Add(targetHandle);

        ResetAudioSourceToDefault(targetHandle.GetSource());
        return targetHandle;
    }

    /// <summary>
    /// Gets an AudioSourceHandle based on the mixer group and position given.
    /// </summary>
    public static AudioSourceHandle GetAudioSourceHandleAtPosition(AudioMixerGroupType mixerGroup, Vector3 position) {
        return GetAudioSourceHandleAtPosition(mixerGroup.ToString(), position);
    }

    /// <summary>
    /// Gets an AudioSourceHandle based on the mixer group and position given.
    /// </summary>
    public static AudioSourceHandle GetAudioSourceHandleAtPosition(string mixerGroupName, Vector3 position) {
        AudioSourceHandle handle = GetAudioSourceHandle(mixerGroupName);
        // This must come after GetHandle, because the reset moves the source back to the root's
        // origin.
        handle.GetSource().transform.position = position;
        return handle;
    }

    /// <summary>
    /// Gets an AudioSourceHandle based on the mixer group given.
    /// </summary>
    public static AudioSourceHandle GetAudioSourceHandle(AudioMixerGroupType mixerGroup) {
        return GetAudioSourceHandle(mixerGroup.ToString());
    }

    /// <summary>
    /// Gets an AudioSourceHandle based on the mixer group given.
    /// </summary>
    public static AudioSourceHandle GetAudioSourceHandle(string mixerGroupName) {
        AudioSourceHandle handle = GetHandle();
        // Becomes null when the group is not found, leaving the source without a mixer group.
        handle.GetSource().outputAudioMixerGroup = GetMixerGroup(mixerGroupName);
        return handle;
    }

    public static void TransitionToSnapShot(string snapshotName, float transitionTime) {
        AudioMixerSnapshot snapshot = GetSnapshot(snapshotName);
        if (snapshot == null) {
            Debug.LogError("SyrotiaAudioMixing: No AudioMixerSnapshot named " + snapshotName + " exists.");
        }
        TransitionToSnapShot(snapshot, transitionTime);
    }

    public static void TransitionToSnapShot(AudioMixerSnapshot snapshot, float transitionTime) {
        if (snapshot != null) {
            snapshot.TransitionTo(transitionTime);
        } else {
            Debug.LogError("SyrotiaAudioMixing: AudioMixerSnapshot was null!");
        }
    }

    public static void MixSnapshots(string[] snapshotNames, float[] weights, float transitionTime) {
        List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
        foreach (string snapName in snapshotNames) {
            //Find the snapshot.
            AudioMixerSnapshot snapshot = GetSnapshot(snapName);
            // Missing names are dropped, so any unknown name makes the count differ from weights
            // and the whole mix is rejected.
            if (snapshot != null) {
                snapshots.Add(snapshot);
            }
        }
        MixSnapshots(snapshots.ToArray(), weights, transitionTime);
    }

    public static void MixSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float transitionTime) {
        // Weights pair with snapshots by index.
        if (snapshots.Length != weights.Length) {
            Debug.LogError("SyrotiaAudioMixing: Mismatch in snapshots and weights amount!");
            return;
        }

        mainAudioMixer.TransitionToSnapshots(snapshots, weights, transitionTime);
    }

    public static AudioMixerSnapshot GetSnapshot(string snapshotName) {
        AudioMixerSnapshot snapshot = mainAudioMixer.FindSnapshot(snapshotName);
        if (snapshot == null) {
            Debug.LogError("SyrotiaAudioMixing: No snapshot found named " + snapshotName + ".");
        }
        return snapshot;
    }

    //Plays the AudioClip as a 2D sound.
    public static void PlayOneShot2D(AudioMixerGroupType groupType, AudioClip clip) {
        if (clip == null) {
            Debug.LogWarning("Clip was null. Not playing.");
            return;
        }

        AudioSourceHandle handle = GetAudioSourceHandle(groupType);
        AudioSource source = handle.GetSource();
        // Overrides the 3D default set by the reset. PlayOneShot leaves source.clip unchanged.
        source.spatialBlend = 0f; //2D
        source.PlayOneShot(clip);
    }

    //Plays the AudioClip at the given position.
    public static void PlayOneShot3D(AudioMixerGroupType mixerGroup, AudioClip clip, Vector3 position = new Vector3()) {
        PlayOneShot3D(mixerGroup.ToString(), clip, position);
    }

    //Plays the AudioClip at the given position.
    public static void PlayOneShot3D(string mixerGroupName, AudioClip clip, Vector3 position = new Vector3())
    {
        if (clip == null) {
            Debug.LogWarning("Clip was null. Not playing.");
            return;
        }

        AudioSourceHandle handle = GetAudioSourceHandleAtPosition(mixerGroupName, position);
        AudioSource source = handle.GetSource();

        // Assigning the clip and calling Play keeps the source reported as playing, so the pool
        // will not reuse it until the clip ends.
        source.clip = clip;
        source.Play();
    }
}
