/// <summary>
/// Animation step that calls Deactivate on a TipView and returns its float.
/// </summary>
public class DeactivationAnimation : BI.Animation.BaseAnimation<TipView>
{
    protected override float Execute(TipView target)
    {
        return target.Deactivate();
    }
}
