/// <summary>
/// Animation step that moves a TipView to a TileView using the target tile ID and simpleUndo flag
/// fixed at construction.
/// </summary>
public class MovementAnimation : BI.Animation.BaseAnimation<TipView>
{
    private readonly int targetTileID;
    private readonly TileView tileView;
    private readonly bool simpleUndo;

    public MovementAnimation(int targetTileID, TileView tileView, bool simpleUndo)
    {
        this.targetTileID = targetTileID;
        this.tileView = tileView;
        this.simpleUndo = simpleUndo;
    }

    protected override float Execute(TipView target)
    {
        return target.Move(tileView, targetTileID, simpleUndo);
    }
}
