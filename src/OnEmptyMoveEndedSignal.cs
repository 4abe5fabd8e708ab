/*
 * Signal and command that reset mapModel.tip to -1 when a move ends with the move list null or
 * empty, so no tip remains without moves.
 */
using strange.extensions.command.impl;

public class OnEmptyMoveEndedSignal : strange.extensions.signal.impl.Signal
{
}


public class OnEmptyMoveEndedCommand : Command
{
    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    public override void Execute()
    {
        // if move is empty, invalidate the tip
        if(gameplayWrapper.gameplayModel.moves == null || gameplayWrapper.gameplayModel.moves.Count == 0)
        {
            gameplayWrapper.mapModel.tip = -1;
        }
    }
}
