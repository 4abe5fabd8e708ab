/*
 * A next-level button view whose behavior all comes from LevelOrientationButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class NextLevelButtonView : LevelOrientationButton
{
}
