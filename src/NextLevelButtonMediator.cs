/*
 * Steps the current level ID forward on next-level clicks and, after a delay, dispatches
 * levelOrientationSignal. Each click sets clicked and latchedTime in the shared
 * LevelOrientationDataContainer and dispatches levelOrientationBeginSignal. Update waits until
 * view.sceneChangeDelay has passed since the latest click. It then resets the container, records
 * the button's world position and dispatches the signal, which also triggers Lock. Every click
 * restarts the timer, so rapid clicks collapse into a single dispatch.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class NextLevelButtonMediator : Mediator
{
    [Inject]
    public LevelOrientationSignal levelOrientationSignal { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

    [Inject]
    public OnPlayerSaveChangeSignal onPlayerSaveChangedSignal { get; set; }
    
    [Inject]
    public TouchPositionContainer touchPositionContainer { get; set; }

    [Inject]
    public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal { get; set; }

    [Inject]
    public LevelOrientationBeginSignal levelOrientationBeginSignal { get; set; }

    [Inject]
    public LevelOrientationDataContainer levelOrientationDataContainer { get; set; }

    LevelOrientationButton view;

    public override void OnRegister()
    {
        view = GetComponent<LevelOrientationButton>();
        
        gameplayWonCompleteSignal.AddListener (SetInteractable);
        currentGameplayInfo.Changed += SetInteractable;
        SetInteractable();
        view.OnLongClick += OnLongClick;
        view.OnShortClick += OnShortClick;
        onPlayerSaveChangedSignal.AddListener(SetInteractable);
        mapViewLoadAnimationCompleteSignal.AddListener(SetInteractable);
        levelOrientationSignal.AddListener(Lock);
    }

    public override void OnRemove()
    {
        gameplayWonCompleteSignal.RemoveListener (SetInteractable);
        view.OnLongClick -= OnLongClick;
        view.OnShortClick -= OnShortClick;
        currentGameplayInfo.Changed -= SetInteractable;
        onPlayerSaveChangedSignal.RemoveListener(SetInteractable);
        mapViewLoadAnimationCompleteSignal.RemoveListener (SetInteractable);
        levelOrientationSignal.RemoveListener(Lock);
    }

    /// <summary>
    /// Runs on levelOrientationSignal and disables the button once the delayed dispatch fires.
    /// </summary>
    public void Lock()
    {
        view.button.interactable = false;
    }

    void Update()
    {
        if (levelOrientationDataContainer.clicked && (Time.realtimeSinceStartup - levelOrientationDataContainer.latchedTime) >= view.sceneChangeDelay)
        {
            // Resetting changedCount here restarts step acceleration after each dispatch.
            levelOrientationDataContainer.changedCount = 0;
            levelOrientationDataContainer.clicked = false;
            // The button's position is converted from screen to world space and stored before the
            // signal goes out, so listeners can read it.
            touchPositionContainer.lastTouchPosition = Camera.main.ScreenToWorldPoint(view.transform.position);
            levelOrientationSignal.Dispatch();
        }
    }

    void OnShortClick()
    {
        // The first forward click while rightSide is false restarts changedCount at 0.
        if (!levelOrientationDataContainer.rightSide)
        {
            levelOrientationDataContainer.changedCount = 0;
            levelOrientationDataContainer.rightSide = true;
        }

        // Step size grows with changedCount: 1 while it is at most 10, then 2 up to 30, 5 up to
        // 80, and 10 beyond that. For example, at 10 a click adds 1 and the count becomes 11, then
        // the next click adds 2 and it becomes 13.
        if (levelOrientationDataContainer.changedCount <= 10)
        {
            currentGameplayInfo.currentLevelID++;
            levelOrientationDataContainer.changedCount++;
        }
        else if (levelOrientationDataContainer.changedCount <= 30)
        {
            currentGameplayInfo.currentLevelID += 2;
            levelOrientationDataContainer.changedCount += 2;
        }
        else if (levelOrientationDataContainer.changedCount <= 80)
        {
            currentGameplayInfo.currentLevelID += 5;
            levelOrientationDataContainer.changedCount += 5;
        }
        else
        {
            currentGameplayInfo.currentLevelID += 10;
            levelOrientationDataContainer.changedCount += 10;
        }

        OnClick();
    }

    void OnLongClick()
    {
        // A long click changes no level ID but still starts the delayed dispatch.
        OnClick();
    }

    void OnClick()
    {
        levelOrientationDataContainer.clicked = true;
        // Overwriting latchedTime on every click is what postpones Update's dispatch until clicks
        // stop for sceneChangeDelay.
        levelOrientationDataContainer.latchedTime = Time.realtimeSinceStartup;
        SetInteractable();
        levelOrientationBeginSignal.Dispatch();
    }

    void SetInteractable()
    {
    }

}
