using UnityEngine;

/// <summary>
/// Game-wide tuning values (Resources/GeneralParameters.json).
/// </summary>
public class GeneralParameters : ScriptableObject
{
    // Levels played before an ad or the rate prompt may be shown.
    public int adFreeLevelNumber;
    public bool rateWindowEnabled;
}
