using UnityEngine;

/// <summary>
/// Colours of the level being played, from the ColorConfigContainer in Resources: the levels take
/// the configurations in turn, and a special level (negative id) takes the special one.
/// </summary>
public class ColorConfigProvider
{
    private ColorConfigContainer container;
    private ColorConfig current;

    public void Initialize(int levelID)
    {
        if (container == null)
            container = (ColorConfigContainer)Resources.Load("ColorConfigContainer", typeof(ColorConfigContainer));

        if (levelID < 0)
            current = container.specialColorConfig;
        else
            current = container.colorConfigs[levelID % container.colorConfigs.Count];
    }

    public Color GetForegroundColor()
    {
        return current.foreground;
    }

    public Color GetForegroundOnColor()
    {
        return current.foregroundOn;
    }

    public Color GetTileColor(int index)
    {
        return current.tileColors[index % current.tileColors.Count];
    }
}
