/*
 * Music and every effect share the one AudioSource that the attribute guarantees. MenuMusicPlay
 * plays that source's own clip, and PlaySound layers effects over it with PlayOneShot, so an
 * effect does not cut the music. The music setting and the sound setting are read again at each
 * call, so a change takes effect at the next call. StopMusicCheck only stops the music and never
 * restarts it; turning music back on takes a later MenuMusicPlay call.
 */
using UnityEngine;

/// <summary>
/// Plays the music on its own AudioSource and the short effects once, each only when its setting
/// is on.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
    protected static SoundController _instance = null;

    public AudioClip buttonSound;
    public AudioClip punchHitSound;
    public AudioClip bulletHitSound;
    public AudioClip deathSound;
    public AudioClip pickUpSound;
    public AudioClip levelCompleteSound;

    public static SoundController Instance
    {
        get
        {
            // Searches only while the cached reference is null or destroyed, by Unity's null
            // check. With no controller in the scene it returns null and searches again on every
            // access.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(SoundController)) as SoundController;
            }
            return _instance;
        }
    }

    public void MenuMusicPlay()
    {
        AudioSource music = GetComponent<AudioSource>();
        // The isPlaying check keeps a repeated call from restarting the track from its beginning.
        if (Constants.isMusicOn() && !music.isPlaying)
        {
            music.Play();
        }
    }

    public void StopMusicCheck()
    {
        if (!Constants.isMusicOn())
        {
            GetComponent<AudioSource>().Stop();
        }
    }

    void PlaySound(AudioClip clip)
    {
        if (Constants.isSoundOn())
        {
            GetComponent<AudioSource>().PlayOneShot(clip);
        }
    }

    public void ButtonSoundPlay()
    {
        PlaySound(buttonSound);
    }

    public void PunchHitSound()
    {
        PlaySound(punchHitSound);
    }

    public void BulletHitSound()
    {
        PlaySound(bulletHitSound);
    }

    public void DeathSound()
    {
        PlaySound(deathSound);
    }

    public void PickUpSound()
    {
        PlaySound(pickUpSound);
    }

    public void LevelCompleteSound()
    {
        PlaySound(levelCompleteSound);
    }
}
