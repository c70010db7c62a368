/*
 * Switches this object's AudioSource to BossAudio and plays it, or stops playback.
 */
using UnityEngine;

public class SandWormChangeAudio : MonoBehaviour {

    public AudioClip BossAudio;
    public AudioClip VictoryAudio;

    public void ChangeAudio()
    {

        AudioSource _as = GetComponent<AudioSource>();
        // Stopping first makes the new clip start from the beginning.
        _as.Stop();
        _as.clip = BossAudio;
        _as.Play();
    }

    public void StopAudio()
    {
        AudioSource _as=GetComponent<AudioSource>();
        _as.Stop();
    }
}
