/*
 * Holds preferences and progress kept on the device, and merges another copy into this one.
 * Preferences, the social sign-in flag, coins and score take the incoming values. The onboarding
 * and GDPR flags stay set once either copy has set them. maxIqReported keeps the larger value,
 * clicked cross-promo bundles form a union, and levels are combined by LevelsData.Merge.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LocalSaveData : BI.Save.BaseSaveData
{
	// Preferences settings.
	public bool sounds = true;
	public bool sfx = true;
	public bool music = true;

	public bool autoAuthenticateSocial = false;

	// Sign Up built with Mediator.
	public bool isOnBoardingDisplayed = false;

	// GDPR built with Mediator.
	public bool isGdprDisplayed = false;

	// Main max iq reported.
	public int maxIqReported = 0;

	// Progress data.
	public int score = 0;
	public int coins = 0;

	// Levels data.
	public LevelsData levelsData = new LevelsData();

	// Cross promo clicked list.
	[SerializeField]
	List<string> crossPromoClicked = new List<string>();

	// Constructor.
	public LocalSaveData()
	{
		
	}

	public override void Merge(BI.Save.BaseSaveData data)
	{
		// data must be a LocalSaveData; otherwise the cast returns null and the next field access
		// throws.
		LocalSaveData localSaveData = data as LocalSaveData;

		// Preference settings.
		sounds = localSaveData.sounds;
		sfx = localSaveData.sfx;
		music = localSaveData.music;

		isOnBoardingDisplayed |= localSaveData.isOnBoardingDisplayed;
		isGdprDisplayed |= localSaveData.isGdprDisplayed;

		autoAuthenticateSocial = localSaveData.autoAuthenticateSocial;

		maxIqReported = Mathf.Max(maxIqReported, localSaveData.maxIqReported);

		foreach (string bundle in localSaveData.crossPromoClicked)
		{
			SetCrossPromoClicked(bundle);
		}

		// Progress Data.
		coins = localSaveData.coins;
		// Score takes the incoming value here, unlike CloudSaveData, which keeps the larger score.
		score = localSaveData.score;

		levelsData.Merge(localSaveData.levelsData);
	}

	public void SetCrossPromoClicked(string bundleID)
	{
		if (!GetCrossPromoClicked(bundleID))
		{
			crossPromoClicked.Add(bundleID);
		}
	}

	public bool GetCrossPromoClicked(string bundleID)
	{
		return crossPromoClicked.Contains(bundleID);
	}
}
