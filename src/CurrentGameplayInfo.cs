using System;
using UnityEngine.Events;

/// <summary>
/// The level being played and the session's play-time start. Changed fires whenever the level id
/// changes.
/// </summary>
public class CurrentGameplayInfo
{
    public long startPlayTime = DateTime.Now.ToBinary();
    public bool special;
    public int gamesStarted;
    public event UnityAction Changed;

    private int mCurrentLevelID;

    public int currentLevelID
    {
        get { return mCurrentLevelID; }
        set
        {
            mCurrentLevelID = value;
            if (Changed != null)
                Changed();
        }
    }

    public void ResetTimeCounter()
    {
        startPlayTime = DateTime.Now.ToBinary();
    }

    // A level outside the normal sequence (the editor plays one with id -1).
    public void ActivateSpecial(int id)
    {
        special = true;
        currentLevelID = id;
    }
}
