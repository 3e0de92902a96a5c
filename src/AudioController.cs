/*
 * Plays the gameplay sound effects through static methods that reach the shared object via
 * Instance. Most effects pick a clip, fire it with PlayOneShot, set a per-sound lock flag, and use
 * Invoke to schedule a matching unlock method by name 0.2 seconds later, so calls made inside that
 * window are dropped rather than stacked. The rotate sound has no lock and plays on every call.
 * The win and teleport sounds assign a clip to their source and call Play, which restarts that
 * source instead of layering another copy.
 */
using PrineRex.Gameplay;
using PrineRex.LevelPacks;
using PrineRex.Utils.Behaviours;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Audio Controller handles the playing of the main gameplay sound fx and music
/// </summary>
public class AudioController : Singleton<AudioController>
{
    [SerializeField]
    private AudioSource rotateAudioSource;
    [SerializeField]
    private AudioClip[] rotateAudioClips;

    [SerializeField]
    private AudioSource destinationOnAudioSource;
    [SerializeField]
    private AudioClip destinationOnAudioClip;
    /// <summary>
    /// True from a destination-on play until its unlock runs 0.2 seconds later; while set, further
    /// requests are ignored.
    /// </summary>
    private bool destinationOnAudioSourceLocked;

    [SerializeField]
    private AudioSource destinationOffAudioSource;
    [SerializeField]
    private AudioClip destinationOffAudioClip;
    private bool destinationOffAudioSourceLocked;

    [SerializeField]
    private AudioSource starAudioSource;
    [SerializeField]
    private AudioClip[] starAudioClips;
    private bool starAudioSourceLocked;

    [SerializeField]
    private AudioSource winAudioSource;
    [SerializeField]
    private AudioClip winAudioClip;

    [SerializeField]
    private AudioSource teleportAudioSource;
    [SerializeField]
    private AudioClip teleportAudioClip;
    private bool teleportAudioSourceLocked;

    [SerializeField]
    private AudioSource linkRotateAudioSource;
    [SerializeField]
    private AudioClip[] linkRotateAudioClips;
    private bool linkAudioSourceLocked;

    public static void PlayRotateSund()
    {
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length - 1;
        // an empty clip array makes the indexing throw.
        Instance.rotateAudioSource.PlayOneShot(Instance.rotateAudioClips[Random.Range(0, Instance.rotateAudioClips.Length)]);
    }

    public static void PlayLinkRotateSound()
    {
        if (!Instance.linkAudioSourceLocked)
        {
            Instance.linkRotateAudioSource.PlayOneShot(Instance.linkRotateAudioClips[Random.Range(0, Instance.linkRotateAudioClips.Length)]);
            Instance.linkAudioSourceLocked = true;
            // Invoke finds the method by its string name, so renaming the unlock method without
            // changing this string leaves the lock set for good and the sound never plays again.
            Instance.Invoke("UnlockLinkRotateAudioSource", 0.2f);
        }
    }

    public void UnlockLinkRotateAudioSource()
    {
        linkAudioSourceLocked = false;
    }

    public static void PlayStarSound()
    {
        if (!Instance.starAudioSourceLocked)
        {
            Instance.starAudioSource.PlayOneShot(Instance.starAudioClips[Random.Range(0, Instance.starAudioClips.Length)]);
            Instance.starAudioSourceLocked = true;
            Instance.Invoke("UnlockStarAudioSource", 0.2f);
        }
    }

    public void UnlockStarAudioSource()
    {
        starAudioSourceLocked = false;
    }

    public static void PlayDestinationOnSound()
    {
        if (!Instance.destinationOnAudioSourceLocked)
        {
            Instance.destinationOnAudioSource.PlayOneShot(Instance.destinationOnAudioClip);
            Instance.destinationOnAudioSourceLocked = true;
            Instance.Invoke("UnlockDestinationOnAudioSource", 0.2f);
        }
    }

    public void UnlockDestinationOnAudioSource()
    {
        destinationOnAudioSourceLocked = false;
    }

    public static void PlayDestinationOffSound()
    {
        if (!Instance.destinationOffAudioSourceLocked)
        {
            Instance.destinationOffAudioSource.PlayOneShot(Instance.destinationOffAudioClip);
            Instance.destinationOffAudioSourceLocked = true;
            Instance.Invoke("UnlockDestinationOffAudioSource", 0.2f);
        }
    }

    public void UnlockDestinationOffAudioSource()
    {
        destinationOffAudioSourceLocked = false;
    }

    public static void PlayWinSound()
    {
        // The clip is assigned only when the source has none, so a clip already set on the source
        // takes precedence over winAudioClip.
        if (Instance.winAudioSource.clip == null)
        {
            Instance.winAudioSource.clip = Instance.winAudioClip;
        }
        Instance.winAudioSource.Play();
    }

    public static void PlayTeleportSound()
    {
        if (Instance.teleportAudioSource.clip == null)
        {
            Instance.teleportAudioSource.clip = Instance.teleportAudioClip;
        }
        // The clip setup above runs before the lock check, so a blocked call still fills in a
        // missing clip.
        if (!Instance.teleportAudioSourceLocked)
        {
            Instance.teleportAudioSource.Play();
            Instance.teleportAudioSourceLocked = true;
            // This string must match the method name below, which differs from the teleport field
            // it clears.
            Instance.Invoke("UnlockWifiAudioSource", 0.2f);
        }
    }

    public void UnlockWifiAudioSource()
    {
        teleportAudioSourceLocked = false;
    }
}
