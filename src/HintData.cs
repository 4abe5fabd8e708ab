/*
 * Holds a hint's source and target tile IDs and a simpleUndo flag; the parameterless constructor
 * leaves zeros and false.
 */
using UnityEngine;

public class HintData{
	public int sourceTileID,targetTileID;
	public bool simpleUndo;

	public HintData(){}
	public HintData(int sourceTileID,int targetTileID,bool simpleUndo = false){
		this.targetTileID = targetTileID;
		this.simpleUndo = simpleUndo;
		this.sourceTileID = sourceTileID;
	}
}
