/// <summary>
/// Four named sound settings, numbered 0 to 3 in the order listed.
/// </summary>
public enum SoundMode
{
    Both,
    Sfx,
    Music,
    None,
}
