/*
 * Plays sound effects by index into _sfxClips; Awake stores the instance in self for static
 * access.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager self;

    public AudioSource _audioSource;
    public AudioClip[] _sfxClips;

    void Awake()
    {
        self = this;
    }

    public void PlayAudio(int t)
    {
        _audioSource.PlayOneShot(_sfxClips[t]);
    }
}
