/// <summary>
/// On click, dispatches a player-input request marked as a chain undo with chainUndoTileID -1
/// through HandlePlayerInputSignal.
/// </summary>
public class IngameRestartButtonMediator : ButtonMediator<IngameRestartButton> {
    [Inject]
    public HandlePlayerInputSignal handlePlayerInputSignal { get; set; }

    override protected void OnClick()
    {
        var playerInputData = new PlayerInputData();
        playerInputData.chainUndo = true;
        playerInputData.chainUndoTileID = -1;
        handlePlayerInputSignal.Dispatch(playerInputData);
    }
}
