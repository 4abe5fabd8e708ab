/// <summary>
/// Animation step that colorizes a TileView with fixed flags and a leading false, returning
/// Colorize's float.
/// </summary>
public class ColorizeAnimation : BI.Animation.BaseAnimation<TileView>
{
    private readonly bool disableFirstTile;
    private readonly bool undo;

    public ColorizeAnimation(bool disableFirstTile, bool undo)
    {
        this.disableFirstTile = disableFirstTile;
        this.undo = undo;
    }

    protected override float Execute(TileView target)
    {
        return target.Colorize(false, disableFirstTile, undo);
    }
}
