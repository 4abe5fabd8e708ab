/*
 * Wraps a PlayerSave for level progress and keeps the IQ level, tree level and star count
 * currently being played. Only PrepareCurrentState, which isIqLevelLocked also calls, looks up the
 * PlayerSave, so one of them must run before any other method that reads or writes progress. The
 * current indices live only in this object and are not saved.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour {

    public static int maxTreeLevelIndex = 9;
    public static int maxIqLevelIndex = 9; 

    public static LevelManager instance;
    
    private int currentLevelIndex;
    private int currentLevelStars ;    

    /// <summary>
    /// -1 means no IQ level is chosen yet, and getLevelBackground then uses the first sprite.
    /// </summary>
    private int currentIqLevelIndex = -1;
    
    public List<Sprite> levelBackgroundSpriteList;
    public IPlayerSave playerSave;

    public void PrepareCurrentState() {
        // FindObjectOfType searches the loaded scenes on each call, and isIqLevelLocked repeats
        // that search every time.
        playerSave = (PlayerSave)FindObjectOfType(typeof(PlayerSave));
    }

    public void setIsIqLevelLocked(int iqIndex, bool isLocked)
    {
        playerSave.SetIsIqLevelLocked(iqIndex, isLocked);
    }

    public bool isIqLevelLocked(int iqIndex)
    {
        PrepareCurrentState();
        return playerSave.GetIsIqLevelLocked(iqIndex);
    }

    public void SetTreeLevelUnlocked(int iqLevelIndex, int treeLevelIndex) 
    {
        playerSave.SetTreeLevelUnlocked(iqLevelIndex, treeLevelIndex);
    }

    public int GetPassedLevelsForIq(int iqLevelIndex) {
        return playerSave.GetPassedLevelsCount(iqLevelIndex);
    }


    public void setPassedLevel(int iqIndex, int levelIndex, int stars)
    {
        playerSave.SetLevelTreeStars(iqIndex, levelIndex, stars);
    }

    /// <summary>
    /// Returns the same stored star count as getTreeLevelStars.
    /// </summary>
    public int getTreeLevelStatus(int iqIndex, int levelIndex)
    {
        return playerSave.GetLevelTreeStars(iqIndex, levelIndex);
    }

    public int getTreeLevelStars(int iqIndex, int levelIndex) {
        return playerSave.GetLevelTreeStars(iqIndex, levelIndex);
    }

    public void setCurrentIqLevel(int iqLevelNumber)
    {
        currentIqLevelIndex = iqLevelNumber;
    }

    public int getCurrentIqLevelIndex()
    {
        return currentIqLevelIndex;
    }

    public void setCurrentLevelIndex(int levelIndex)
    {
        Debug.Log("current level number = " + levelIndex);
        currentLevelIndex = levelIndex;
    }

    public int getCurrentLevelIndex()
    {
        return currentLevelIndex;
    }

    public void setCurrentLevelStars(int stars)
    {
        currentLevelStars = stars;
    }

    public int getCurrentLevelStars()
    {
        return currentLevelStars;
    }

    /// <summary>
    /// Item1 is the IQ level index and Item2 the tree level index.
    /// </summary>
    public System.Tuple<int, int> getCurrentLevel()
    {
        return System.Tuple.Create(currentIqLevelIndex, currentLevelIndex);
    }

    public void increaseLevelsPlayedByOne() {
        playerSave.levelsPlayed++;
    }

    public int getLevelsPlayed() {
        return playerSave.levelsPlayed;
    }

    public Sprite getLevelBackground() {
        Debug.Log("==============> current level indes = " + getCurrentIqLevelIndex());
        if (getCurrentIqLevelIndex() > -1) {
            Debug.Log("==============> inside if condition = " + getCurrentIqLevelIndex());
            // The index picks the sprite directly, so the list needs one entry per IQ level index.
            // For example, index 3 needs at least four sprites.
            return levelBackgroundSpriteList[getCurrentIqLevelIndex()];
        }
        return levelBackgroundSpriteList[0];
    }

}
