using UnityEngine;

/// <summary>
/// The sound settings, kept for the whole run and applied to the master output: volume
/// _nVolume / 10, and Mute pauses all sound.
/// </summary>
public class AudioDataSingleton
{
    private static AudioDataSingleton m_Instance;

    public int _nVolume = 10;
    public AudioOutputMode _audioOutputMode = AudioOutputMode.SpeakerPlay;

    public static AudioDataSingleton Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new AudioDataSingleton();
            }
            return m_Instance;
        }
    }

    public void InvokeChangeVolume(int volume)
    {
        _nVolume = volume;
        AudioListener.volume = _nVolume / 10f;
    }

    public void InvokeChangeAudioMode(AudioOutputMode audioOutputMode)
    {
        _audioOutputMode = audioOutputMode;
        AudioListener.pause = _audioOutputMode == AudioOutputMode.Mute;
    }
}
