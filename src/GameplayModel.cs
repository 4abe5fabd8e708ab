using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class MoveData
{
    public TileModel source;
    public TileModel destination;
    public bool undo;
    public TileModel tipPositionTile;
    public bool simpleUndo;
    public bool deactivateTip;

    public MoveData() {
    }

    public MoveData Clone(MapModel mapModel)
    {
        MoveData clone = new MoveData();
        clone.source = source == null ? null : mapModel.GetTile(source.id);
        clone.destination = destination == null ? null : mapModel.GetTile(destination.id);
        clone.undo = undo;
        clone.tipPositionTile = tipPositionTile == null ? null : mapModel.GetTile(tipPositionTile.id);
        clone.deactivateTip = deactivateTip;
        clone.simpleUndo = simpleUndo;
        return clone;
    }
}

public class GameplayModel
{
    public UnityAction GameplayWon;
    public UnityAction<List<MoveData>> MoveCompleted;
    public List<MoveData> moves { get; private set; }

    public MapModel mapModel { get; private set; }

    public GameplayModel(MapModel mapModel)
    {
        this.mapModel = mapModel;
        InitializeStructures();
    }

    public void InitializeStructures() {
        //initializes the normal move list
        moves = new List<MoveData>();
    }

    //checks whether the move is possible, or whether it undoes the last move
    public MovePossibleData CanPlayerMove(int targetTileID)
    {
        int sourceTileID = mapModel.tip;

        if (sourceTileID == -1 || targetTileID == -1) {
            return new MovePossibleData(false, false, targetTileID);
        }

        TileModel sourceTile = mapModel.GetTile(sourceTileID);
        TileModel targetTile = mapModel.GetTile(targetTileID);

        if (targetTile == null || sourceTile == null) {
            return new MovePossibleData(false, false, targetTileID);
        }

        //verifies if there was a move before this, and the user is trying to undo it
        if (moves.Count > 0) {

            MoveData lastMoveData = moves[moves.Count - 1];

            if (sourceTileID != lastMoveData.tipPositionTile.id) {
                throw new System.Exception("Tip position mismatch with history!");
            }

            if (lastMoveData.destination.id == sourceTileID && lastMoveData.source == targetTile) {
                return new MovePossibleData(true, true, lastMoveData.source.id);
            }
        }

        bool isPossible = sourceTile.CanFill(targetTile);

        return new MovePossibleData(isPossible, false, targetTile.id);
    }

    //handles chaining undo action
    public void HandleChainUndo(int tileID)
    {
        if (moves.Count == 0) {
            return;
        }

        if(tileID == -1) {
            if(moves.Count == 0) {
                return;
            }
            tileID = moves[0].source.id;
        }

        TileModel tile = mapModel.GetTile(tileID);

        int amountOfUndos = 0;

        bool isValid = false;

        //checks whether it's the source of the hit tile
        if (moves[0].source == tile) {
            amountOfUndos = moves.Count;
            isValid = true;
        }
        //otherwise, it counts backwards until it finds the destination of a move in the list
        if (!isValid) {
            for (int i = moves.Count - 1; i >= 0; i--) {
                if (moves[i].destination == tile) {
                    isValid = true;
                    break;
                }
                amountOfUndos++;
            }
        }

        //if its not actually in move history, don't do undo action based on tap
        if (!isValid) {
            return;
        }

        List<MoveData> undoMoves = new List<MoveData>();

        //executes as many undo actions as needed to return to where the tap was
        for (int i = 0; i < amountOfUndos; i++) {
            undoMoves.Add(HandleOnePlayerMove(-1, true));
        }

        //sends events with the moves
        if (MoveCompleted != null) {
            MoveCompleted.Invoke(undoMoves);
        }

        //call gameplay won if undo was the use to back to a winning state
        if (CheckVictoryConditions()) {
            if (GameplayWon != null) {
                GameplayWon.Invoke();
            }
        }
    }

    //handles tap-to-move actions
    public void HandlePlayerMove(int targetTileID)
    {
        MoveData moveData = HandleOnePlayerMove(targetTileID, false);
        List<MoveData> moveDatas = new List<MoveData>();
        moveDatas.Add(moveData);

        //invokes the end of the line
        if(MoveCompleted != null)
        {
            MoveCompleted.Invoke(moveDatas);
        }

        //invokes the win condition
        if (CheckVictoryConditions())
        {
            if(GameplayWon != null)
            {
                GameplayWon.Invoke();
            }
        }
    }


    /*
        simpleUndo is the simplicity used by the undo action. It means that the undo action is predetermined, and there is no need to verify the result from the tap.
    */
    private MoveData HandleOnePlayerMove(int targetTileID, bool simpleUndo)
    {
        MoveData moveData = null;
        int sourceTileID = mapModel.tip;
        TileModel targetTile = null;

        if(simpleUndo == false) {
            targetTile = mapModel.GetTile(targetTileID);
        }

        if (moves.Count > 0)
        {
            MoveData lastMoveData = moves[moves.Count - 1];
            if (simpleUndo) {
                moveData = UndoMove(lastMoveData.source, moves, true);
            }
            else if(lastMoveData.destination.id == sourceTileID && lastMoveData.source == targetTile) {
                moveData = UndoMove(targetTile, moves, false);
            }
        }

        if(moveData == null)
        {
            moveData = MakeMove(targetTile, moves);
        }

        //invalidate tip node when there are no moves in the move list
        if(moves.Count == 0) {
            mapModel.tip = -1;
            moveData.deactivateTip = true;
        }

        return moveData;
    }
    
    private MoveData MakeMove(TileModel targetTile, List<MoveData> tipMoves)
    {   
        MoveData moveData = new MoveData();
        int sourceTileID = mapModel.tip;
        moveData.source = mapModel.GetTile(sourceTileID);
        moveData.destination = targetTile;
        moveData.undo = false;

        moveData.source.FillConnection(targetTile);
        if (targetTile.HasConnection(moveData.source))
        {
            targetTile.FillConnection(moveData.source);
        }

        mapModel.tip = targetTile.id;
        moveData.tipPositionTile = targetTile;

        tipMoves.Add(moveData);
        return moveData;
    }

    private MoveData UndoMove(TileModel targetTile, List<MoveData> tipMoves, bool simpleUndo)
    {  
        MoveData lastMoveData = tipMoves[tipMoves.Count - 1];
        tipMoves.RemoveAt(tipMoves.Count - 1);

        lastMoveData.source.UnfillConnection(lastMoveData.destination);
        if (lastMoveData.destination.HasConnection(lastMoveData.source))
        {
            lastMoveData.destination.UnfillConnection(lastMoveData.source);
        }
        
        MoveData moveData = new MoveData();
        moveData.source = lastMoveData.destination;
        moveData.destination = targetTile;
        moveData.undo = true;
        moveData.simpleUndo = simpleUndo;

        mapModel.tip = targetTile.id;
        moveData.tipPositionTile = targetTile;
        return moveData;
    }

    public bool CheckVictoryConditions()
    {
        foreach(KeyValuePair<int, TileModel> pair in mapModel.tiles)
        {
            if(pair.Value.CheckIfAllConnectionsAreFilled() == false)
            {
                return false;
            }
        }
        return true;
    }
}
