/*
 * Holds the player progress that is synced with cloud storage, and combines two copies of it.
 * CloudSaveData.Merge folds an incoming copy into this one field by field and hands each nested
 * section to that section's own Merge. Flags that stay set once set are OR-ed, and opt-out flags
 * are AND-ed. Counters and scores keep the larger value, ID lists become unions without
 * duplicates, and LevelsData combines locks, stars and best scores per level. LevelsData also has
 * the setters that gameplay calls, which unlock levels in order: tree level by tree level, and the
 * next IQ level after the last tree level.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class CloudSaveData : BI.Save.BaseSaveData
{
	// IAP save data.
	public bool noAds = false;

	public string uaSource = string.Empty;

	public RateSaveData rateSaveData = new RateSaveData();
	public NotificationsSaveData notificationsSaveData = new NotificationsSaveData();

	public SpecialLevelsSaveData specialLevelsSaveData = new SpecialLevelsSaveData();
	public LevelsData levelsData = new LevelsData();

	public RewardedLevelsSaveData rewardedLevelsSaveData = new RewardedLevelsSaveData();

	// IAP Window Data.
	public IAPWindowSaveData iapWindowSaveData = new IAPWindowSaveData();

	// Android settings.
	public DeviceInfoSaveData deviceInfoSaveData = new DeviceInfoSaveData();

	// Main max iq reported.
	public int maxIqReported = 0;

	// Progress data.
	public int score = 0;
	public int coins = 0;

	// Constructor.
	public CloudSaveData()
	{

	}

	public override void Merge(BI.Save.BaseSaveData data)
	{
		// data must be a CloudSaveData; any other type makes the cast return null, and the first
		// field access below then throws.
		CloudSaveData cloudSaveData = data as CloudSaveData;

		// IAP data.
		noAds |= cloudSaveData.noAds;

		// An empty incoming uaSource keeps the current value; any other incoming value replaces
		// it.
		uaSource = cloudSaveData.uaSource == string.Empty ? uaSource : cloudSaveData.uaSource;

		// IAP Window Data.
		iapWindowSaveData.Merge(cloudSaveData.iapWindowSaveData);

		rateSaveData.Merge(cloudSaveData.rateSaveData);
		notificationsSaveData.Merge(cloudSaveData.notificationsSaveData);

		specialLevelsSaveData.Merge(cloudSaveData.specialLevelsSaveData);
		rewardedLevelsSaveData.Merge(cloudSaveData.rewardedLevelsSaveData);

		deviceInfoSaveData.Merge(cloudSaveData.deviceInfoSaveData);

		// Levels and special levels data.
		levelsData.Merge(cloudSaveData.levelsData);

		// Max iq reported.
		maxIqReported = Mathf.Max(maxIqReported, cloudSaveData.maxIqReported);

		// Coins take the incoming value as is, even when it is lower, unlike score and
		// maxIqReported, which keep the larger value.
		coins = cloudSaveData.coins;

		// Score.
		score = Mathf.Max(score, cloudSaveData.score);
	}
}

[System.Serializable]
public class IAPWindowSaveData
{
	public int lastIAPWindowShown = 0;

	public bool enabled = true;

	public IAPWindowSaveData()
    {

    }

	public void Merge(IAPWindowSaveData data)
	{
		// Once either copy has switched the window off, it stays off.
		enabled &= data.enabled;

		lastIAPWindowShown = Mathf.Max(lastIAPWindowShown, data.lastIAPWindowShown);
	}
}

[System.Serializable]
public class RewardedLevelsSaveData
{
	public int lastRewardedLevelPlayed = 0;
	public int rewardedLevelPlayedTodayCount = 0;

	public RewardedLevelsSaveData()
	{

	}

	public void Merge(RewardedLevelsSaveData data)
	{
		// Both fields keep the larger value, so daily counts are not added across copies: 2 here
		// and 3 incoming gives 3.
		lastRewardedLevelPlayed = Mathf.Max(lastRewardedLevelPlayed, data.lastRewardedLevelPlayed);

		rewardedLevelPlayedTodayCount = Mathf.Max(rewardedLevelPlayedTodayCount, data.rewardedLevelPlayedTodayCount);
	}
}

[System.Serializable]
public class RateSaveData
{
	public int lastRateMessageShown = 0;

	public bool enabled = true;

	public RateSaveData()
	{

	}

	public void Merge(RateSaveData data)
	{
		// Once either copy has disabled rating prompts, they stay disabled.
		enabled &= data.enabled;

		lastRateMessageShown = Mathf.Max(lastRateMessageShown, data.lastRateMessageShown);
	}
}

[System.Serializable]
public class NotificationsSaveData
{
	public List<int> notificationsClicked = new List<int>();

	public NotificationsSaveData()
	{

	}

	public void Merge(NotificationsSaveData data)
	{
		// Builds the union of both lists; SetNotificationClicked skips IDs that are already
		// present.
		foreach (int notificationID in data.notificationsClicked)
		{
			SetNotificationClicked(notificationID);
		}
	}

	/// <summary>
	/// Each ID is recorded only once; the Contains check scans the whole list.
	/// </summary>
	public void SetNotificationClicked(int notificationID)
	{
		if (!GetNotificationClicked(notificationID))
		{
			notificationsClicked.Add(notificationID);
		}
	}

	public bool GetNotificationClicked(int notificationID)
	{
		return notificationsClicked.Contains(notificationID);
	}
}

[System.Serializable]
public class SpecialLevelsSaveData
{
	public List<int> specialLevelsPlayed = new List<int>();

	public SpecialLevelsSaveData()
	{

	}

	public void Merge(SpecialLevelsSaveData data)
	{
		// Builds the same kind of duplicate-free union as the notifications list.
		foreach (int levelID in data.specialLevelsPlayed)
		{
			SetSpecialLevelPlayed(levelID);
		}
	}

	public void SetSpecialLevelPlayed(int levelID)
	{
		if (!GetSpecialLevelPlayed(levelID))
		{
			specialLevelsPlayed.Add(levelID);
		}
	}

	public bool GetSpecialLevelPlayed(int levelID)
	{
		return specialLevelsPlayed.Contains(levelID);
	}
}

[System.Serializable]
public class LevelsData
{
	/// <summary>
	/// Indexed by IQ level; the inclusive constructor loop creates maxIqLevelIndex + 1 entries, and
	/// each entry holds maxTreeLevelIndex + 1 tree levels.
	/// </summary>
	public List<IqLevel> levelsDataList = new List<IqLevel>();

	public LevelsData()
	{
		for (int i = 0; i <= LevelManager.maxIqLevelIndex; i++)
		{
			levelsDataList.Add(new IqLevel());
		}
	}

	/// <summary>
	/// Both copies must hold the full-size lists built by the constructors, because the indices run
	/// up to the maximums with no bounds checks.
	/// </summary>
	public void Merge(LevelsData data)
	{
		for (int i = 0; i <= LevelManager.maxIqLevelIndex; i++)
		{

			// IQ level 0 is forced unlocked; every other IQ level copies the incoming lock state,
			// which can relock it here.
			if (i == 0)
			{
				levelsDataList[i].isLocked = false;
			}
			else
			{
				levelsDataList[i].isLocked = data.levelsDataList[i].isLocked;
			}

			for (int j = 0; j <= LevelManager.maxTreeLevelIndex; j++)
			{
				// The best score keeps the larger value.
				if (levelsDataList[i].treeLevelsList[j].bestScore < data.levelsDataList[i].treeLevelsList[j].bestScore)
				{
					levelsDataList[i].treeLevelsList[j].bestScore = data.levelsDataList[i].treeLevelsList[j].bestScore;
				}

				if (i == 0 && j == 0)
				{
					SetTreeLevelUnlocked(i, j);
				}
				else
				{
					// The lock state is copied from the incoming copy, but the stars check below
					// unlocks again any level whose stars are above -1. Example: local stars 2,
					// incoming stars -1 and locked: stars stay 2, isLocked is set true here and
					// reset to false below.
					levelsDataList[i].treeLevelsList[j].isLocked = data.levelsDataList[i].treeLevelsList[j].isLocked;
				}


				// Incoming stars win when they are higher or equal, so the result is the maximum
				// of the two.
				if (data.levelsDataList[i].treeLevelsList[j].stars >= levelsDataList[i].treeLevelsList[j].stars)
				{
					levelsDataList[i].treeLevelsList[j].stars = data.levelsDataList[i].treeLevelsList[j].stars;
				}

				if (levelsDataList[i].treeLevelsList[j].stars > -1)
				{
					SetTreeLevelUnlocked(i, j);
				}
			}
		}
	}

	/// <summary>
	/// Unlocking an IQ level also unlocks its first tree level; locking it leaves its tree levels
	/// unchanged.
	/// </summary>
	public void SetIsIqLevelLocked(int iqLevelIndex, bool isLocked)
	{
		if (!isLocked)
		{
			SetTreeLevelUnlocked(iqLevelIndex, 0);
		}

		levelsDataList[iqLevelIndex].isLocked = isLocked;
	}

	public bool GetIsIqLevelLocked(int iqLevelIndex)
	{
		return levelsDataList[iqLevelIndex].isLocked;
	}

	/// <summary>
	/// Stars of -1 mark a level that has never been reached; unlocking raises them to 0, so the
	/// Merge stars check then keeps the level unlocked.
	/// </summary>
	public void SetTreeLevelUnlocked(int iqLevelIndex, int treeLevelIndex)
	{
		levelsDataList[iqLevelIndex].treeLevelsList[treeLevelIndex].isLocked = false;

		if (levelsDataList[iqLevelIndex].treeLevelsList[treeLevelIndex].stars == -1)
		{
			levelsDataList[iqLevelIndex].treeLevelsList[treeLevelIndex].stars = 0;
		}
	}

	/// <summary>
	/// Counts unlocked tree levels, so a level that is unlocked but not yet played is counted too.
	/// </summary>
	public int GetPassedLevelsCount(int iqLevelIndex)
	{
		int count = 0;

		foreach (TreeLevel level in levelsDataList[iqLevelIndex].treeLevelsList)
		{
			if (!level.isLocked)
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// Stars only rise: with 2 stored, passing 1 keeps 2. Finishing a tree level unlocks the next
	/// one. Finishing the last one (maxTreeLevelIndex) unlocks the next IQ level and its first tree
	/// level, unless this is already the last IQ level.
	/// </summary>
	public void SetLevelTreeStars(int iqLevel, int levelIndex, int stars)
	{
		SetTreeLevelUnlocked(iqLevel, levelIndex);

		if (levelsDataList[iqLevel].treeLevelsList[levelIndex].stars < stars)
		{
			levelsDataList[iqLevel].treeLevelsList[levelIndex].stars = stars;
		}

		if (levelIndex == LevelManager.maxTreeLevelIndex)
		{
			if (iqLevel < LevelManager.maxIqLevelIndex) SetIsIqLevelLocked(iqLevel + 1, false);
		}
		else
		{
			SetTreeLevelUnlocked(iqLevel, levelIndex + 1);
		}
    }

	public int GetLevelTreeStars(int iqLevel, int levelIndex)
	{
		return levelsDataList[iqLevel].treeLevelsList[levelIndex].stars;
	}

	/// <summary>
	/// The best score only rises.
	/// </summary>
	public void SetLevelTreeBestScore(int iqLevel, int levelIndex, int score)
	{
		if (levelsDataList[iqLevel].treeLevelsList[levelIndex].bestScore < score)
		{
			levelsDataList[iqLevel].treeLevelsList[levelIndex].bestScore = score;
		}
	}

	public int GetLevelTreeBestScore(int iqLevel, int levelIndex)
	{
		return levelsDataList[iqLevel].treeLevelsList[levelIndex].bestScore;
	}

	[System.Serializable]
	public class IqLevel
	{
		/// <summary>
		/// IQ levels start locked; SetIsIqLevelLocked and Merge open them.
		/// </summary>
		public bool isLocked = true;

		public List<TreeLevel> treeLevelsList = new List<TreeLevel>();

		// Constructor.
		public IqLevel()
		{
			for(int i = 0; i <= LevelManager.maxTreeLevelIndex; i++)
			{
				treeLevelsList.Add(new TreeLevel());
			}
		}
	}

	[System.Serializable]
	public class TreeLevel
	{
		public bool isLocked = true;

		public int bestScore = 0;
		/// <summary>
		/// -1 means not reached yet; 0 or more means reached, with that many stars.
		/// </summary>
		public int stars = -1;
	}
}
