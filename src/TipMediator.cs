/*
 * Links a TipView to the game's signals. A user input on the tip becomes a probing
 * HandlePlayerInputSignal for the target tile, an inactive action is forwarded as a
 * UserTapOnTileSignal, and a won game locks the view. OnRegister subscribes, and OnRemove undoes
 * each subscription.
 */
using UnityEngine;
using BI.Strange;
using UnityEngine.Assertions;

public class TipMediator : BIMediator<TipView>
{
    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }
    [Inject]
    public GameplayModelWonSignal gameplayModelWonSignal { get; set; }
    [Inject]
    public TouchPositionContainer touchPositionContainer { get; set; }
    [Inject]
    public HandlePlayerInputSignal handlePlayerInputSignal { get; set; }
    [Inject]
    public UserTapOnTileSignal userTapOnTileSignal { get; set; }
    [Inject]
    public SoundService soundService { get; set; }

    public override void OnRegister()
    {
        gameplayModelWonSignal.AddListener(OnGameplayModelWonSignal);
        view.OnUserInput += OnUserInput;
        view.OnInactiveAction += OnInactiveAction;
    }

    private void OnUserInput(int targetTileID)
    {
        PlayerInputData playerInputData = new PlayerInputData();
        playerInputData.targetTileID = targetTileID;
        // Every input from a tip is sent with probe set and chainUndo cleared.
        playerInputData.probe = true;
        playerInputData.chainUndo = false;

        handlePlayerInputSignal.Dispatch(playerInputData);
    }

    private void OnInactiveAction(bool tap, int tileID)
    {
        userTapOnTileSignal.Dispatch(tap, tileID);
    }

    public override void OnRemove()
    {
        gameplayModelWonSignal.RemoveListener(OnGameplayModelWonSignal);

        // The view may already be gone when the mediator is removed, so only the won-signal
        // listener is removed without a check.
        if (view != null)
        {
            view.OnUserInput -= OnUserInput;
            view.OnInactiveAction -= OnInactiveAction;
        }
    }

	#region Handlers

	public void OnGameplayModelWonSignal()
	{
		view.Lock();
	}

	#endregion
}
