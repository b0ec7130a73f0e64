using UnityEngine;

public class SoundManager2 : MonoBehaviour
{
    public static SoundManager2 instance2;
    public AudioSource efxSource;
    public float lowPitchRange = .95f;
    public float highPitchRange = 1.05f;

    void Awake()
    {
        instance2 = this;
    }

    /// <summary>
    /// Plays the clip once at a slightly random pitch.
    /// </summary>
    public void RandomizeSfx(AudioClip clip)
    {
        efxSource.pitch = Random.Range(lowPitchRange, highPitchRange);
        efxSource.PlayOneShot(clip);
    }
}
