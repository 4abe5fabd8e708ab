/*
 * Holds the per-level rules and running state of the arithmetic puzzle as one controller that
 * survives scene loads. The level comes from LevelManager as an "iq,level" string, and its first
 * field picks the pool of numbers, operators and target range. Two dictionaries count how many
 * NORMAL pieces carry each number and operator, so GetNextValue and GetNextOperator favour the
 * least-used ones when GamePiece.Init asks for new piece values. Score grows by 5 per operation,
 * stars come from operations per turn, and coins are credited from stars in handleLevelProgress.
 * initializeGamePlay must run first, then GetLevelSpecs to set noOfTurns, before pieces are
 * created or stars are computed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class GamePlayControllerScript : MonoBehaviour
{
    /// <summary>
    /// Set by MakeSingleton. GamePiece reaches the controller only through this field.
    /// </summary>
    public static GamePlayControllerScript instance;
    public LevelManager levelManager;
    public Grid grid;
    private string strGameState;
    /// <summary>
    /// The string numbers of the current IQ tier. GetNextValue draws from it only when the count
    /// dictionary is empty.
    /// </summary>
    private string[] numberArr;
    public int requiredCoinsForShowingSummationPowerUp = 20;
    public int requiredCoinsForSlowDownPowerUp = 20;
    public int requiredCoinsForEliminationPowerUp = 30;
    private bool boolMatchDetected;
    private int noOfOperations = 0;
    private int noOfTurns;
    public bool isShowingSummationPowerUpActive;
    public bool isSlowDownPowerUpActive;
    public int showingSummationPowerUpActiveCounter;
    public int slowDownPowerUpActiveCounter;
    /// <summary>
    /// With a value of 2, an active power-up's counter goes 0 to 1 to 2 over two
    /// managePowerUpStatus calls, and the third call switches it off.
    /// </summary>
    private int maxPowerUpMatchingSuccessIndex = 2;
    public bool isCoinsAdditionAndDeductionHandleRequired = true;
    private string strReturn = string.Empty;
    public string elapsedTime = string.Empty;

    private List<string> operatorArr = new List<string>();

    /// <summary>
    /// Stays 999 until GetNextNumbertoMatch runs. Every real target falls within -100..99, so 999
    /// cannot be one.
    /// </summary>
    private int intCurrentNumberToMatch = 999;
    public string previousPieceOperator = string.Empty;
    public int previousPieceValue = 100;

    /// <summary>
    /// Keys are operator symbols or number strings, and values are how many NORMAL pieces on the
    /// grid carry them. GetLevelOperators and GetLevelNumbers seed the keys with 0.
    /// </summary>
    Dictionary<string, int> gameCurrentOperatorsList = new Dictionary<string, int>();
    Dictionary<string, int> gameCurrentNumbersList = new Dictionary<string, int>();

    private int currentLevelScore = 0;
    private int currentLevelCoins = 0;
    private int currentLevelStars = 0;

    public PlayerSave playerSave;
    private bool boolResetTimerEnabled = false;

    void Awake ()
    {
        MakeSingleton();

        // FindObjectOfType returns the first active object of that type, or null if there is none.
        levelManager = (LevelManager)FindObjectOfType(typeof(LevelManager));
        playerSave = (PlayerSave)FindObjectOfType(typeof(PlayerSave));
    }

    // make singleton of game controller, only one instance during the gameplay across all scenes
    void MakeSingleton ()
    {
        // A later copy, such as one in a newly loaded scene, destroys its own GameObject, so the
        // first instance kept by DontDestroyOnLoad remains the only one.
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void initializeGamePlay()
    {
        // The clear must come before refilling, because GetLevelNumbers adds its keys with Add,
        // which throws on a key that is already present.
        gameCurrentOperatorsList.Clear();
        gameCurrentNumbersList.Clear();
        FillNUmbersAndOperatorsLists();

        SetGameState(GameState.IS_STARTING.ToString());
        ResetCurrentLevelStats();
        // Left at 0 until GetLevelSpecs sets it from the level index.
        noOfTurns = 0;
        noOfOperations = 0;

        currentLevelScore = 0;
        currentLevelStars = 0;
        isCoinsAdditionAndDeductionHandleRequired = true;
        showingSummationPowerUpActiveCounter = 0;
        slowDownPowerUpActiveCounter = 0;
        isShowingSummationPowerUpActive = false;
        isSlowDownPowerUpActive = false;
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for a symbol that GetLevelOperators did
    /// not seed.
    /// </summary>
    public void updateOperatorCount (string strOperator, bool toIncrement)
    {
        if (toIncrement)
            gameCurrentOperatorsList[strOperator]++;
        else
            gameCurrentOperatorsList[strOperator]--;
    }

    public void updateNumbersCount (string strNumber, bool toIncrement)
    {
        if (toIncrement)
            gameCurrentNumbersList[strNumber]++;
        else
            gameCurrentNumbersList[strNumber]--;
    }

    /// <summary>
    /// Orders the numbers by how often they are on the grid, keeps the three least-used, and picks
    /// one of them at random. For example, with counts {"1":2, "2":0, "3":1, "4":0, "5":3} it keeps
    /// "2", "4" and "3" and returns one of those.
    /// </summary>
    public int GetNextValue ()
    {
        int intValue = 0;

        List<string> numberList = new List<string>();
        var sortedDict = from entry in gameCurrentNumbersList orderby entry.Value ascending select entry;
        foreach(KeyValuePair<string, int> kvp in sortedDict)
        {
            numberList.Add(kvp.Key);
            if (numberList.Count >= 3)
            {
                break;
            }
        }
        // The list is empty only when the dictionary is empty. In that case any number of the tier
        // can be chosen.
        if (numberList.Count > 0)
        {
            // With ints the upper bound is exclusive, so every index from 0 to Count-1 can come
            // up.
            intValue = int.Parse(numberList[UnityEngine.Random.RandomRange(0, numberList.Count)]);
        }
        else
        {
            intValue = int.Parse(numberArr[UnityEngine.Random.RandomRange(0, numberArr.Length)]);
        }

        return intValue;
    }

    /// <summary>
    /// Unlike GetNextValue, there is no randomness here: the operator with the lowest count wins.
    /// For example, {"+":3, "-":1} gives "-". On a tie, the entry the dictionary enumerates first
    /// wins, because LINQ orderby keeps the original order of equal entries.
    /// </summary>
    public string GetNextOperator ()
    {
        string strOperator = string.Empty;
        List<string> operatorList = new List<string>();
        if (gameCurrentOperatorsList.Count > 0)
        {
            var sortedDict = from entry in gameCurrentOperatorsList orderby entry.Value ascending select entry;
            foreach (KeyValuePair<string, int> kvp in sortedDict)
            {
                strOperator = kvp.Key;
                break;
            }
        }
        else
        {
            // Reached only when no operator counts are seeded.
            strOperator = operatorArr[UnityEngine.Random.RandomRange(0, operatorArr.Count)];
        }
        return strOperator;
    }

    public string GetGameState ()
    {
        return strGameState;
    }

    /// <summary>
    /// States are stored as enum names. Callers compare against values such as
    /// GameState.IS_PLAYING.ToString().
    /// </summary>
    public void SetGameState (string strState)
    {
        strGameState = strState;
    }

    public bool isMatchDetected ()
    {
        return boolMatchDetected;
    }

    public void SetMatchDetected ()
    {
        boolMatchDetected = true;
    }

    public void ResetMatchDetected()
    {
        boolMatchDetected = false;
    }

    /// <summary>
    /// Returns "iqIndex,levelIndex", for example "4,2". Every level lookup here splits on the
    /// comma, using element 0 as the IQ tier and element 1 as the level.
    /// </summary>
    public string GetCurrentLevel ()
    {
        Debug.Log("IQ - Level: " + levelManager.getCurrentIqLevelIndex().ToString() + "," + levelManager.getCurrentLevelIndex().ToString());
        return levelManager.getCurrentIqLevelIndex().ToString() + "," +levelManager.getCurrentLevelIndex().ToString();
    }

    public void SetCurrentLevel(int intLevel)
    {
        // The pools are then rebuilt from levelManager's indexes through GetCurrentLevel, not from
        // this preference.
        PlayerPrefs.SetInt("CurrentLevel", (intLevel));
        numberArr = GetLevelNumbers();
        operatorArr = GetLevelOperators();
    }

    public void FillNUmbersAndOperatorsLists()
    {
        numberArr = GetLevelNumbers();
        operatorArr = GetLevelOperators();
    }

    public int GetPlayerCoins()
    {
        // Reads coins through levelManager.playerSave, while score uses the playerSave field found
        // in Awake.
        return levelManager.playerSave.coins;
    }

    public int GetCurrentLevelCoins ()
    {
        return currentLevelCoins;
    }

    public int GetPlayerScore()
    {
        return playerSave.score;
    }

    public int GetCurrentLevelScore()
    {
        return currentLevelScore;
    }

    public int GetCurrentLevelStars()
    {
        return currentLevelStars;
    }
    
    /// <summary>
    /// The division is done in floats, so CeilToInt rounds up. For example, 7 operations over
    /// 3 turns give 3, and 4 give 2. The result is capped at 3. noOfTurns must be
    /// nonzero, so GetLevelSpecs must run after initializeGamePlay.
    /// </summary>
    public void SetCurrentLevelStars ()
    {
        int starCount = Mathf.CeilToInt((float)noOfOperations / noOfTurns);
        if (starCount > 2)
            starCount = 3;
        
        currentLevelStars = starCount;    
        levelManager.setCurrentLevelStars(currentLevelStars);
    }

    /// <summary>
    /// Adds the level score to the total and records it as the level's best score through
    /// PlayerSave. Coins gained are stars × (iq+1) × (level+1). For example, 2 stars at IQ index 1
    /// and level index 3 give 2×2×4 = 16.
    /// </summary>
    public void handleLevelProgress()
    {
        playerSave.score = playerSave.score + currentLevelScore;
        playerSave.SetLevelTreeBestScore(levelManager.getCurrentIqLevelIndex(), levelManager.getCurrentLevelIndex(), currentLevelScore);
        // SetCurrentLevelStars must run before this, because the coin reward reads
        // currentLevelStars.
        playerSave.coins = playerSave.coins + (GetCurrentLevelStars() * ((levelManager.getCurrentIqLevelIndex() + 1) * (levelManager.getCurrentLevelIndex() + 1)));
    }

    public void submitScoreToLeaderboard()
    {
        // Reports the saved total score, not the current level score. The callback only logs
        // whether the report succeeded.
        Social.ReportScore(playerSave.score, "YOUR_LEADERBOARD_ID", (bool success) => {
            // handle success or failure
            Debug.Log("***&*&*()*(&*)(*&)*(&)(*&)(*& score submit done : " + success);
        });
    }

    /// <summary>
    /// Each operation is worth 5 points. A 3-operation match adds 15, and the operation count later
    /// feeds the star rating.
    /// </summary>
    public void incrementCurrentLevelScore(int intNoOfOperations)
    {
        noOfOperations = noOfOperations + intNoOfOperations;
        currentLevelScore = currentLevelScore + (intNoOfOperations * 5);
    }

    /// <summary>
    /// Called once per match. Each active power-up counts up to maxPowerUpMatchingSuccessIndex and
    /// is switched off on the next call, and the UI is then told the new state of both power-ups.
    /// </summary>
    public void managePowerUpStatus()
    {
        // manage showing summation power up
        if (isShowingSummationPowerUpActive)
        {
            if (showingSummationPowerUpActiveCounter < maxPowerUpMatchingSuccessIndex)
            {
                ++showingSummationPowerUpActiveCounter;
            }
            else
            {
                // reset showing summation power up
                showingSummationPowerUpActiveCounter = 0;
                isShowingSummationPowerUpActive = false;
                // The UI controller is looked up each time it is needed rather than cached.
                GamePlayUIControllerScript controllerScript = (GamePlayUIControllerScript)FindObjectOfType(typeof(GamePlayUIControllerScript));
                controllerScript.updatePowerUpStatus(isSlowDownPowerUpActive, isShowingSummationPowerUpActive);
            }
        }

        // manage slow down power up
        if (isSlowDownPowerUpActive)
        {
            if (slowDownPowerUpActiveCounter < maxPowerUpMatchingSuccessIndex)
            {
                ++slowDownPowerUpActiveCounter;
            }
            else
            {
                // reset slow down power up
                isSlowDownPowerUpActive = false;
                GamePlayUIControllerScript controllerScript = (GamePlayUIControllerScript)FindObjectOfType(typeof(GamePlayUIControllerScript));
                controllerScript.updatePowerUpStatus(isSlowDownPowerUpActive, isShowingSummationPowerUpActive);
            }
        }
    }

    public void ResetCurrentLevelStats ()
    {
        currentLevelScore = 0;
        currentLevelCoins = 0;
        currentLevelStars = 0;
    }

    public void enableResetTimerFlag()
    {
        boolResetTimerEnabled = true;
    }

    public void disableResetTimerFlag()
    {
        boolResetTimerEnabled = false;
    }

    public bool isResetTimerEnabled()
    {
        return boolResetTimerEnabled;
    }

    /// <summary>
    /// Builds a four-field string: the first two fields come from the IQ tier and the last two from
    /// the level index. For example, "4,2" gives "3,4" plus ",5,5", so the result is "3,4,5,5" and
    /// noOfTurns is 5.
    /// </summary>
    public string GetLevelSpecs ()
    {
        string strReturn = string.Empty;
        string [] levelArr = GetCurrentLevel().Split(new string[]{","}, StringSplitOptions.None);
        
        switch (int.Parse (levelArr [0])) {
        case 0:
            strReturn = "2,2";
            break;
        case 1:
            strReturn = "2,2";
            break;
        case 2:
            strReturn = "3,3";
            break;
        case 3:
            strReturn = "3,3";
            break;
        case 4:
            strReturn = "3,4";
            break;
        case 5:
            strReturn = "3,4";
            break;
        case 6:
            strReturn = "4,5";
            break;
        case 7:
            strReturn = "4,5";
            break;
        case 8:
            strReturn = "5,6";
            break;
        case 9:
            strReturn = "5,6";
            break;
        default:
            break;
        }
        // The fourth field always matches the noOfTurns that this case sets.
        switch (int.Parse (levelArr [1])) {
        case 0:
            strReturn = strReturn + ",6,3";
            noOfTurns = 3;
            break;
        case 1:
            strReturn = strReturn + ",6,4";
            noOfTurns = 4;
            break;
        case 2:
            strReturn = strReturn + ",5,5";
            noOfTurns = 5;
            break;
        case 3:
            strReturn = strReturn + ",5,6";
            noOfTurns = 6;
            break;
        case 4:
            strReturn = strReturn + ",4,7";
            noOfTurns = 7;
            break;
        case 5:
            strReturn = strReturn + ",4,8";
            noOfTurns = 8;
            break;
        case 6:
            strReturn = strReturn + ",3,9";
            noOfTurns = 9;
            break;
        case 7:
            strReturn = strReturn + ",3,10";
            noOfTurns = 10;
            break;
        case 8:
            strReturn = strReturn + ",2,11";
            noOfTurns = 11;
            break;
        case 9:
            strReturn = strReturn + ",2,12";
            noOfTurns = 12;
            break;
        // An index outside 0..9 leaves noOfTurns unchanged and adds nothing to the string.
        default:
            break;
        }        
        return strReturn;
    }

    /// <summary>
    /// Tiers 0–3 allow + and -, tiers 4–6 add *, and tiers 7–9 add /. Besides returning the list,
    /// it seeds the operator count dictionary with 0 for each allowed symbol.
    /// </summary>
    public List<string> GetLevelOperators () {
        List<string> operators = new List<string>();
        switch (int.Parse (GetCurrentLevel ().Split (new string[]{ "," }, StringSplitOptions.None) [0])) {
        case 0:
        case 1:
        case 2:
        case 3:
                operators.Add("+");
                operators.Add("-");
                // The ContainsKey guards keep counts that already exist and stop Add from throwing
                // when this method runs again.
                if (!gameCurrentOperatorsList.ContainsKey("+"))
                    gameCurrentOperatorsList.Add("+", 0);
                if (!gameCurrentOperatorsList.ContainsKey("-"))
                    gameCurrentOperatorsList.Add("-", 0);
            break;
        case 4:
        case 5:
        case 6:
                operators.Add("+");
                operators.Add("-");
                operators.Add("*");
                if (!gameCurrentOperatorsList.ContainsKey("+"))
                    gameCurrentOperatorsList.Add("+", 0);
                if (!gameCurrentOperatorsList.ContainsKey("-"))
                    gameCurrentOperatorsList.Add("-", 0);
                if (!gameCurrentOperatorsList.ContainsKey("*"))
                    gameCurrentOperatorsList.Add("*", 0);
            break;
        case 7:
        case 8:
        case 9:
                operators.Add("+");
                operators.Add("-");
                operators.Add("*");
                operators.Add("/");
                if (!gameCurrentOperatorsList.ContainsKey("+"))
                    gameCurrentOperatorsList.Add("+", 0);
                if (!gameCurrentOperatorsList.ContainsKey("-"))
                    gameCurrentOperatorsList.Add("-", 0);
                if (!gameCurrentOperatorsList.ContainsKey("*"))
                    gameCurrentOperatorsList.Add("*", 0);
                if (!gameCurrentOperatorsList.ContainsKey("/"))
                    gameCurrentOperatorsList.Add("/", 0);
                break;
            default:
                break;
        }
        return operators;
    }

    /// <summary>
    /// Picks the target for the current IQ tier. Random.Range with ints excludes the upper bound,
    /// so tier 0 yields -5..4 and tier 9 yields -100..99. An unknown tier gives 0, and the result
    /// is stored for GetCurrentNumberToMatch.
    /// </summary>
    public int GetNextNumbertoMatch ()
    {
        int intValue = 0;
        switch (int.Parse (GetCurrentLevel ().Split (new string[]{ "," }, StringSplitOptions.None) [0])) {
        case 0:
            intValue = UnityEngine.Random.Range(-5, 5);
            break;
        case 1:
            intValue = UnityEngine.Random.Range(-7, 7);
            break;
        case 2:
            intValue = UnityEngine.Random.Range(-8, 8);
            break;
        case 3:
            intValue = UnityEngine.Random.Range(-10, 10);
            break;
        case 4:
            intValue = UnityEngine.Random.Range(-25, 25);
            break;
        case 5:
            intValue = UnityEngine.Random.Range(-30, 30);
            break;
        case 6:
            intValue = UnityEngine.Random.Range(-40, 40);
            break;
        case 7:
            intValue = UnityEngine.Random.Range(-50, 50);
            break;
        case 8:
            intValue = UnityEngine.Random.Range(-70, 70);
            break;
        case 9:
            intValue = UnityEngine.Random.Range(-100, 100);
            break;
        default:
            break;
        }
        intCurrentNumberToMatch = intValue;
        return intValue;
    }

    public int GetCurrentNumberToMatch ()
    {
        return intCurrentNumberToMatch;
    }

    /// <summary>
    /// Returns the strings "1" up to a tier limit of 5, 7, 8, 10, 12, 14 or 16, and also adds each
    /// one to the number count dictionary. The dictionary must not already hold these keys, because
    /// Add throws on a duplicate.
    /// </summary>
    public string[] GetLevelNumbers ()
    {
        List<string> numbers = new List<string>();
        switch (int.Parse (GetCurrentLevel ().Split (new string[]{ "," }, StringSplitOptions.None) [0])) {
        case 0:
                for (int i = 1; i <= 5; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        case 1:
                for (int i = 1; i <= 7; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        case 2:
                for (int i = 1; i <= 8; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        case 3:
                for (int i = 1; i <= 10; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        case 4:
                for (int i = 1; i <= 12; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        case 5:
                for (int i = 1; i <= 14; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        case 6:
        case 7:
        case 8:
        case 9:
                for (int i = 1; i <= 16; i++)
                {
                    numbers.Add(i.ToString());
                    gameCurrentNumbersList.Add(i.ToString(), 0);
                }
            break;
        default:
            break;
        }
        return numbers.ToArray();
    }

    public string GetGameMode ()
    {
        // Falls back to TIME_ATTACK when no mode has been saved.
        return PlayerPrefs.GetString ("GameMode", GameModes.TIME_ATTACK.ToString());
    }

    public void SetGameMode (string strMode)
    {
        PlayerPrefs.SetString ("GameMode", strMode);
    }

    public void deductCoins (int value)
    {
        levelManager.playerSave.coins = levelManager.playerSave.coins - value;
    }

    public void addCoins (int value)
    {
        levelManager.playerSave.coins = levelManager.playerSave.coins + value;
    }

    public enum GameModes
    {
        TIME_ATTACK,
        RELAX
    }

    public enum GameState
    {
        IS_STARTING,
        IS_PLAYING,
        IS_PAUSED,
        IS_PASSED,
        IS_FAILED
    }
}
