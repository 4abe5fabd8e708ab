/*
 * Animation step that plays a TrailView's win animation in a color fixed at construction.
 */
using UnityEngine;

public class TrailWinAnimation : BI.Animation.BaseAnimation<TrailView>
{
    private readonly Color color;

    public TrailWinAnimation(Color color)
    {
        this.color = color;
    }

    protected override float Execute(TrailView target)
    {
        return target.AnimateWin(color);
    }
}
