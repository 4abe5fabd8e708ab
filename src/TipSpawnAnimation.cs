/// <summary>
/// Animation step that calls Spawn on a TipView and returns its float.
/// </summary>
public class TipSpawnAnimation : BI.Animation.BaseAnimation<TipView>
{
    protected override float Execute(TipView target)
    {
        return target.Spawn();
    }
}
