/*
 * Declares a button view that adds nothing to LevelOrientationButton.
 */
using UnityEngine;

public class PreviousLevelButtonView : LevelOrientationButton
{

}
