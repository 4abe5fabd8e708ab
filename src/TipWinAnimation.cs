/*
 * Animation step that plays a TipView's win animation in a color fixed at construction.
 */
using UnityEngine;

public class TipWinAnimation : BI.Animation.BaseAnimation<TipView>
{
    private readonly Color color;

    public TipWinAnimation(Color color)
    {
        this.color = color;
    }

    protected override float Execute(TipView target)
    {
        return target.AnimateWin(color);
    }
}
