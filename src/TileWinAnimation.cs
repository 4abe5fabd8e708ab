/*
 * Animation step that plays a TileView's win animation with a color and particle flag fixed at
 * construction.
 */
using UnityEngine;

public class TileWinAnimation : BI.Animation.BaseAnimation<TileView>
{
    private readonly bool particlesEnabled;
    private readonly Color color;

    public TileWinAnimation(Color color, bool particlesEnabled)
    {
        this.particlesEnabled = particlesEnabled;
        this.color = color;
    }

    protected override float Execute(TileView target)
    {
        return target.AnimateWin(color, particlesEnabled);
    }
}
