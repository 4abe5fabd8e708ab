/*
 * Plain serializable record of one link from a tile to the tile with targetID, holding its filled
 * and disabledDueToOneSide flags.
 */
using System;

[Serializable]
public class ConnectionModel
{
    public int targetID;
    public bool filled;
    public bool disabledDueToOneSide;

    public ConnectionModel(int targetID, bool disabledDueToOneSide, bool filled) {
        this.targetID = targetID;
        this.filled = filled;
        this.disabledDueToOneSide = disabledDueToOneSide;
    }

    public ConnectionModel() {
    }
}
