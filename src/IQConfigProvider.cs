/*
 * IQDisplayData holds the numbers for an IQ results window. IQConfigProvider keeps one instance of
 * it plus a flag saying whether that window is due. Initialize resets the data and assembles it
 * only when the flag is set. A caller checks GetShouldShowIQWindow, then calls OnDisplayIQWindow,
 * which returns the data and clears the flag, so each request is consumed once.
 */
using System;
using System.Xml.Serialization;
using Random = System.Random;
using UnityEngine;

public class IQDisplayData
{
    public int currentIQ;
    public uint bestIQ;
    public long playTime;
    public int minLevel;
    public int maxLevel;
    public float rankStat;

	/// <summary>
	/// Zeroes every field so values from an earlier display do not carry into the next one.
	/// </summary>
	public void Reset(){
		currentIQ = 0;
		bestIQ = 0;
		playTime = 0;
		minLevel = 0;
		maxLevel = 0;
		rankStat = 0;
	}
}

public class IQConfigProvider : MonoBehaviour
{
	[SerializeField]
	IQConfigContainer iqConfigContainer;
	private bool showIQWindow;
    private IQDisplayData displayData = new IQDisplayData();

    public void Initialize(int maxLevelID)
    {
		// Reset runs before the flag check, so the data is cleared even when no assembly follows.
		displayData.Reset ();
		Debug.Log ("INITIALIZE IQ CONFIG PROVIDER!!!!!");
		if (showIQWindow)
		{
			AsembleDisplayData(maxLevelID);
		}
    }

    public void OnGameWonAdvance(int iqLevel, int treeLevel, int stars)
    {
    }

    void AsembleDisplayData(int newMaxLevelID)
    {
    }

	public bool GetShouldShowIQWindow(){
		return showIQWindow;
	}

	/// <summary>
	/// Returns the shared instance, not a copy. A later Initialize resets the same object that an
	/// earlier caller still holds.
	/// </summary>
	public IQDisplayData OnDisplayIQWindow(){
		showIQWindow = false;
		return displayData;
	}

    //-------------
    // injections
    //-------------

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }
    [Inject]
    public GameplayModelWonSignal gameplayModelWonSignal { get; set; }
    [Inject]
	public IPlayerSave playerSave { get; set; }

}
