/// <summary>
/// Animation step that calls Spawn on a TileView and returns its float.
/// </summary>
public class TileSpawnAnimation : BI.Animation.BaseAnimation<TileView>
{
    protected override float Execute(TileView target)
    {
        return target.Spawn();
    }
}
