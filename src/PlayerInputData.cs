/// <summary>
/// Read by HandlePlayerInputCommand: a move target, a probe flag, or a chain undo with its tile.
/// </summary>
public class PlayerInputData
{
    public int targetTileID;
    public bool probe;
    public bool chainUndo;
    public int chainUndoTileID;
}
