/*
 * Routes a tile input. When no tip exists and tap is false, the touched tile becomes the tip, the
 * move list is reset and EmergencyInstantiateTipSignal is sent with the tile ID. Any other input
 * goes to HandlePlayerInputSignal as a chain undo back to that tile.
 */
using strange.extensions.command.impl;

public class UserTapOnTileSignal : strange.extensions.signal.impl.Signal<bool, int>
{

}

public class UserTapOnTileCommand : Command
{
    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    [Inject]
    public HandlePlayerInputSignal handlePlayerInputSignal { get; set; }

    [Inject]
    public EmergencyInstantiateTipSignal emergencyInstantiateTipSignal { get; set; }

    [Inject]
    public int tileID { get; set; }

    [Inject]
    public bool tap { get; set; }

    public override void Execute()
    {
        if (gameplayWrapper.mapModel.tip == -1 && !tap) {
            gameplayWrapper.mapModel.tip = tileID;
            // The move history is cleared together with the new tip, because CanPlayerMove throws
            // when the last move's tip differs from mapModel.tip.
            gameplayWrapper.gameplayModel.InitializeStructures();

            emergencyInstantiateTipSignal.Dispatch(tileID);
            return;
        }

        PlayerInputData playerInputData = new PlayerInputData();
        playerInputData.chainUndo = true;
        playerInputData.chainUndoTileID = tileID;
        handlePlayerInputSignal.Dispatch(playerInputData);
    }
}
