using strange.extensions.command.impl;

/// <summary>
/// Chain undo goes back to the given tile (-1: to the start); a probe answers MovePossibleSignal;
/// otherwise a possible move (or the undo of the last one) is played.
/// </summary>
public class HandlePlayerInputCommand : Command
{
    [Inject]
    public PlayerInputData playerInputData { get; set; }

    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    [Inject]
    public MovePossibleSignal movePossibleSignal { get; set; }

    public override void Execute()
    {
        GameplayModel gameplayModel = gameplayWrapper.gameplayModel;

        if (playerInputData.chainUndo) {
            gameplayModel.HandleChainUndo(playerInputData.chainUndoTileID);
            return;
        }

        MovePossibleData movePossibleData = gameplayModel.CanPlayerMove(playerInputData.targetTileID);

        if (playerInputData.probe) {
            movePossibleSignal.Dispatch(movePossibleData);
        }
        else if (movePossibleData.isPossible) {
            gameplayModel.HandlePlayerMove(playerInputData.targetTileID);
        }
    }
}
