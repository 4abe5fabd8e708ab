/*
 * Gives the game one place to read and write player settings and progress, split between the base
 * class's localSaveData and cloudSaveData. Each setter writes to one or both stores and then calls
 * SyncLocal, SyncCloud or both. Coins, score and level data are written to both stores but read
 * back from the local one. When OnChange fires and the base flag isLocalUpdateFromCloudRequired is
 * set, local progress is compared with cloud progress before listeners are signalled. The
 * IPlayerSave members forward to the base Initialize and OnChange.
 */
using BI.Save;
using UnityEngine;

public class PlayerSave : BasePlayerSave<CloudSaveData, LocalSaveData>, IPlayerSave
{
	[Inject] public OnPlayerSaveChangeSignal onPlayerSaveChangeSignal { get; set; }
	[Inject] public BI.Analytics.IAnalyticsService analyticsService { get; set; }

    private void Awake()
    {
        // Subscribed once in Awake and removed in OnDisable, so every base OnChange notification
        // passes through the reconciliation check first.
        OnChange += OnChangeCallback;
    }

    private void OnDisable()
    {
        OnChange -= OnChangeCallback;
    }

    private void OnChangeCallback()
    {
		// Reconciliation runs before the dispatch so that listeners already see the adopted cloud
		// progress.
		if (isLocalUpdateFromCloudRequired)
		{
			checkProgressAndTakeNeededActionToSetHigherProgress();
		}
        onPlayerSaveChangeSignal.Dispatch();
    }

    /// <summary>
    /// Held only in memory; no store is written and no sync is called.
    /// </summary>
    public int levelsPlayed { get; set; }

    
	/// <summary>
	/// Cross-promo clicks are kept only in the local store.
	/// </summary>
	public void SetCrossPromoClicked(string bundleID)
	{
		localSaveData.SetCrossPromoClicked(bundleID);
		SyncLocal();
	}

	public bool GetCrossPromoClicked(string bundleID)
	{
		return localSaveData.GetCrossPromoClicked(bundleID);
	}

	public int GetNotificationClickedCount()
	{
		// Count of entries in the cloud notificationsClicked collection.
		return cloudSaveData.notificationsSaveData.notificationsClicked.Count;
	}

	public bool GetNotificationClicked(int id)
	{
		return cloudSaveData.notificationsSaveData.GetNotificationClicked(id);
	}

	public void SetNotificationClicked(int id)
	{
		cloudSaveData.notificationsSaveData.SetNotificationClicked(id);
		SyncCloud();
	}

	public int GetSpecialLevelPlayedCount()
	{
		return cloudSaveData.specialLevelsSaveData.specialLevelsPlayed.Count;
	}

	public bool GetSpecialLevelPlayed(int id)
	{
		return cloudSaveData.specialLevelsSaveData.GetSpecialLevelPlayed(id);
	}

	public void SetSpecialLevelPlayed(int id)
	{
		cloudSaveData.specialLevelsSaveData.SetSpecialLevelPlayed(id);
		SyncCloud();
	}

	public void SetDeviceUsed(string deviceID)
	{
		cloudSaveData.deviceInfoSaveData.SetDeviceUsed(deviceID);
		SyncCloud();
	}

	public int GetDevicesUsedCount()
	{
		return cloudSaveData.deviceInfoSaveData.devicesUsed.Count;
	}

	public int lastRewardedLevelPlayed
	{
		get
		{
			return cloudSaveData.rewardedLevelsSaveData.lastRewardedLevelPlayed;
		}
		set
		{
			cloudSaveData.rewardedLevelsSaveData.lastRewardedLevelPlayed = value;
			SyncCloud();
		}
	}

	public int rewardedLevelPlayedTodayCount
	{
		get
		{
			return cloudSaveData.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount;
		}
		set
		{
			cloudSaveData.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount = value;
			SyncCloud();
		}
	}

	/// <summary>
	/// Local-only flag, so cloud reconciliation never overwrites it.
	/// </summary>
	public bool isOnboardingDisplayed
	{
		get
		{
			return localSaveData.isOnBoardingDisplayed;
		}
		set
		{
			localSaveData.isOnBoardingDisplayed = value;
			SyncLocal();
		}
	}

	public bool isGdprDisplayed
	{
		get
		{
			return localSaveData.isGdprDisplayed;
		}
		set
		{
			localSaveData.isGdprDisplayed = value;
			SyncLocal();
		}
	}

	public bool noAds
	{
		get
		{
			return cloudSaveData.noAds;
		}
		set
		{
			cloudSaveData.noAds = value;
			SyncCloud();
		}
	}

	/// <summary>
	/// Reads come from the local copy, while writes mirror into the cloud copy so the
	/// reconciliation step has a cloud value to adopt.
	/// </summary>
	public int coins
	{
		get
		{
			return localSaveData.coins;
		}
		set
		{
			localSaveData.coins = value;
			cloudSaveData.coins = value;
			SyncLocal();
			SyncCloud();
		}
	}

	public int score
	{
		get
		{
			return localSaveData.score;
		}
		set
		{
			localSaveData.score = value;
			cloudSaveData.score = value;
			SyncLocal();
			SyncCloud();
		}
	}

	public bool soundsEnabled
	{
		get
		{
			return localSaveData.sounds;
		}
		set
		{
			localSaveData.sounds = value;
			SyncLocal();
		}
	}

	public bool sfxEnabled
	{
		get
		{
			return localSaveData.sfx;
		}
		set
		{
			localSaveData.sfx = value;
			SyncLocal();
		}
	}

	public bool musicEnabled
	{
		get
		{
			return localSaveData.music;
		}
		set
		{
			localSaveData.music = value;
			SyncLocal();
		}
	}
	public bool autoAuthenticateSocial
	{
		get
		{
			return localSaveData.autoAuthenticateSocial;
		}
		set
		{
			localSaveData.autoAuthenticateSocial = value;
			SyncLocal();
		}
	}

	public string uaSource
	{
		get
		{
			return cloudSaveData.uaSource;
		}
		set
		{
			cloudSaveData.uaSource = value;
			SyncCloud();
		}
	}

    public bool rateMessageEnabled
    {
        get
        {
            return cloudSaveData.rateSaveData.enabled;
        }
        set
        {
            cloudSaveData.rateSaveData.enabled = value;
            SyncCloud();
        }
    }

    public bool iapWindowEnabled
    {
        get
        {
            return cloudSaveData.iapWindowSaveData.enabled;
        }
        set
        {
            cloudSaveData.iapWindowSaveData.enabled = value;
            SyncCloud();
        }
    }

	public int lastIAPWindowShown
	{
		get
		{
			return cloudSaveData.iapWindowSaveData.lastIAPWindowShown;
		}
		set
		{
			cloudSaveData.iapWindowSaveData.lastIAPWindowShown = value;
			SyncCloud();
		}
	}

	public int lastRateMessageShown
	{
		get
		{
			return cloudSaveData.rateSaveData.lastRateMessageShown;
		}
		set
		{
			cloudSaveData.rateSaveData.lastRateMessageShown = value;
			SyncCloud();
		}
	}

	public bool GetIsIqLevelLocked(int iqLevelIndex)
	{
		return localSaveData.levelsData.GetIsIqLevelLocked(iqLevelIndex);
	}

	public int GetPassedLevelsCount(int iqLevelIndex)
	{
		return localSaveData.levelsData.GetPassedLevelsCount(iqLevelIndex);
	}

	public void SetIsIqLevelLocked(int iqLevelIndex, bool isLocked)
	{
		// maxIqLevel is reported only on unlock, as (index + 1) * 10; for example index 2 gives
		// "30", and index 0 gives "10", the same value as the formula.
		if (!isLocked)
		{
			if (iqLevelIndex == 0)
			{
				Debug.Log("!@#$%@#$%#@$%*&^(*&^(*&^ I AM HEERRER");
				analyticsService.SetUserProperty("maxIqLevel", "10");
			}
			else
			{
				Debug.Log("!@#$%@#$%#@$%*&^(*&^(*&^ I AM HEERRER");
				analyticsService.SetUserProperty("maxIqLevel", (iqLevelIndex + 1) * 10 + string.Empty);
			}
		}

		// Both stores receive the change so that the passed-level totals compared in
		// checkProgressAndTakeNeededActionToSetHigherProgress stay in step.
		cloudSaveData.levelsData.SetIsIqLevelLocked(iqLevelIndex, isLocked);
		localSaveData.levelsData.SetIsIqLevelLocked(iqLevelIndex, isLocked);

		SyncLocal();
		SyncCloud();
	}

	public void SetTreeLevelUnlocked(int iqLevelIndex, int treeLevelIndex)
	{
		cloudSaveData.levelsData.SetTreeLevelUnlocked(iqLevelIndex, treeLevelIndex);
		localSaveData.levelsData.SetTreeLevelUnlocked(iqLevelIndex, treeLevelIndex);

		SyncLocal();
		SyncCloud();
	}

	public void SetLevelTreeBestScore(int iqLevel, int levelIndex, int score)
	{
		cloudSaveData.levelsData.SetLevelTreeBestScore(iqLevel, levelIndex, score);
		localSaveData.levelsData.SetLevelTreeBestScore(iqLevel, levelIndex, score);

		SyncLocal();
		SyncCloud();
	}

	/// <summary>
	/// Best score and stars are read from local data only, which is correct after reconciliation
	/// has adopted any cloud progress that is ahead.
	/// </summary>
	public int GetLevelTreeBestScore(int iqLevel, int levelIndex)
	{
		return localSaveData.levelsData.GetLevelTreeBestScore(iqLevel, levelIndex);
	}

	public void SetLevelTreeStars(int iqLevel, int levelIndex, int stars)
	{
		cloudSaveData.levelsData.SetLevelTreeStars(iqLevel, levelIndex, stars);
		localSaveData.levelsData.SetLevelTreeStars(iqLevel, levelIndex, stars);

		SyncLocal();
		SyncCloud();
	}

	public int GetLevelTreeStars(int iqLevel, int levelIndex)
	{
		return localSaveData.levelsData.GetLevelTreeStars(iqLevel, levelIndex);
	}

	/// <summary>
	/// Sums GetPassedLevelsCount over IQ indices 0 through maxIqLevelIndex inclusive for each
	/// store. Cloud wins only when its total is strictly greater: for example, local 5+3=8 against
	/// cloud 6+4=10 adopts the cloud data, while a tie keeps local.
	/// </summary>
	private void checkProgressAndTakeNeededActionToSetHigherProgress()
	{
		var localPassedLevelsCountTotal = 0;
		var cloudPassedLevelsCountTotal = 0;
		for (var i = 0; i <= LevelManager.maxIqLevelIndex; i++)
		{
			localPassedLevelsCountTotal += localSaveData.levelsData.GetPassedLevelsCount(i);
		}
		for (var i = 0; i <= LevelManager.maxIqLevelIndex; i++)
		{
			cloudPassedLevelsCountTotal += cloudSaveData.levelsData.GetPassedLevelsCount(i);
		}

		if (cloudPassedLevelsCountTotal > localPassedLevelsCountTotal)
		{
			// Level data, coins and score are taken together; local settings such as sound flags
			// are left as they are.
			localSaveData.levelsData = cloudSaveData.levelsData;
			localSaveData.coins = cloudSaveData.coins;
			localSaveData.score = cloudSaveData.score;

			SyncLocal();
		}

		// Cleared whether or not the cloud data was adopted, so the check runs once per required
		// update.
		isLocalUpdateFromCloudRequired = false;
	}

	void IPlayerSave.Initialize(ISaveService cloudSaveService, ISaveService localSaveService)
	{
		Initialize (cloudSaveService, localSaveService);
	}

	/// <summary>
	/// Assigning a new delegate replaces every handler, including OnChangeCallback; += through this
	/// property reads, combines and writes back, so existing handlers are kept.
	/// </summary>
	UnityEngine.Events.UnityAction IPlayerSave.OnChange
	{
		get
		{
			return OnChange;
		}
		set
		{
			OnChange = value;
		}
	}
}
