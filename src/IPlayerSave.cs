/*
 * The player's persisted state: progress, coins, score, purchase and prompt flags, audio switches,
 * and lock, pass and star data kept per IQ level. MainContext binds the scene's PlayerSave to this
 * interface. On the first frame it calls Initialize with a cloud and a local save service.
 * OnChange is a settable callback slot.
 */
using UnityEngine.Events;

public interface IPlayerSave
{
    void Initialize(BI.Save.ISaveService cloudSaveService, BI.Save.ISaveService localSaveService);
    UnityAction OnChange { get; set; }
    int levelsPlayed { get; set; }
    int coins { get; set; }
    int score { get; set; }
    bool noAds { get; set; }
    bool rateMessageEnabled { get; set; }
    int lastRateMessageShown { get; set; }
    bool iapWindowEnabled { get; set; }
    int lastIAPWindowShown { get; set; }
    bool autoAuthenticateSocial { get; set; }
    bool isGdprDisplayed { get; set; }
    bool isOnboardingDisplayed { get; set; }
    bool sfxEnabled { get; set; }
    bool musicEnabled { get; set; }
    bool soundsEnabled { get; set; }
    void SetIsIqLevelLocked(int iqLevelIndex, bool isLocked);
    bool GetIsIqLevelLocked(int iqLevelIndex);
    void SetTreeLevelUnlocked(int iqLevelIndex, int treeLevelIndex);
    int GetPassedLevelsCount(int iqLevelIndex);
    void SetLevelTreeStars(int iqLevel, int levelIndex, int stars);
    int GetLevelTreeStars(int iqLevel, int levelIndex);
}
