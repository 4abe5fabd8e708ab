/*
 * Shared level-stepping click state used by NextLevelButtonMediator's click and Update logic.
 */
using UnityEngine;

public class LevelOrientationDataContainer
{
    public bool clicked;
    public float latchedTime;
    public int changedCount;
    public bool rightSide;
}
