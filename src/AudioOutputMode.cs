/// <summary>
/// The sound output chosen on the mode screen.
/// </summary>
public enum AudioOutputMode
{
    Mute,
    SpeakerPlay,
    EarphonePlay
}
