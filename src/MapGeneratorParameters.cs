using UnityEngine;

/// <summary>
/// One set of the map generator's parameters, loaded from Resources/MapGeneratorParameters/ID
/// (the ID is the generator parameters ID that a level or a baked range asks for).
/// </summary>
public class MapGeneratorParameters : ScriptableObject
{
	public int minMultiConnectionTiles;
	public int maxSingleConnectionTiles;
	public int maxConnectionsPerTile;
	public int mapSizeXMin;
	public int mapSizeXMax;
	public int mapSizeYMax;
	public int minTiles;
	public int maxTiles;
	public int minPathLenght;
	public int maxPathLenght;
	public int maxOneSide;
	public float standardPriority;
	public float oneSidePriority;
}
