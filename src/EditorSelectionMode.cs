/// <summary>
/// Three selection modes; None, the first, is the enum's default value.
/// </summary>
public enum EditorSelectionMode
{
    None,
    Single,
    Dual,
}
