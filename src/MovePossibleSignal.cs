/*
 * Carries CanPlayerMove's verdict: whether the move is allowed, whether it undoes the last move,
 * and the target tile ID.
 */
using strange.extensions.signal.impl;

public struct MovePossibleData
{
    public bool isPossible;
    public bool undo;
    public int targetTileID;

    public MovePossibleData(bool isPossible, bool undo, int targetTileID) {
        this.isPossible = isPossible;
        this.undo = undo;
        this.targetTileID = targetTileID;
    }
}

public class MovePossibleSignal : Signal<MovePossibleData>
{
}
