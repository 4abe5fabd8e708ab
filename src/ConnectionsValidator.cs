/*
 * Accepts or rejects a map by counting its tiles' connections. It counts dead ends with exactly
 * one connection, branch tiles with more than two, and the total across all tiles; tiles with
 * exactly two count toward neither limit.
 */
using TeldaLix.Helpers;

public class ConnectionsValidator : MapValidator
{
	private int minMultiConnectionTiles;

	private int maxSingleConnectionTiles;

	private int minPathLenght;

	private int maxConnectionsPerTile;

	public ConnectionsValidator(int minMultiConnectionTiles, int maxSingleConnectionTiles, int maxConnectionsPerTile, int minPathLenght) : base(new int[0])
	{
		this.minMultiConnectionTiles = minMultiConnectionTiles;
		this.maxSingleConnectionTiles = maxSingleConnectionTiles;
		this.minPathLenght = minPathLenght;
		this.maxConnectionsPerTile = maxConnectionsPerTile;
	}

	public override bool Validate(MapModel mapModel, int parameter = -1)
	{
		int singleConnCount = 0;

		int multiConnCount = 0;

		int connectionCount = 0;

		foreach(var keyValuePair in mapModel.tiles)
		{
			if(keyValuePair.Value.connections.Count == 1)
			// number of connections = 1
			{
				singleConnCount++;
			}
			else if(keyValuePair.Value.connections.Count > 2)
			// number of connections > 2
			{
				multiConnCount++;
			}

			// One tile over the per-tile cap rejects the map at once, before any total is checked.
			if(keyValuePair.Value.connections.Count > this.maxConnectionsPerTile)
			{
				return false;
			}

			connectionCount += keyValuePair.Value.connections.Count;
		}

		// Halving the sum counts a link listed on both of its tiles only once. For example, 14
		// entries give 7, which is then compared with minPathLenght.
		return singleConnCount <= maxSingleConnectionTiles && multiConnCount >= minMultiConnectionTiles && (connectionCount / 2f) >= minPathLenght;
	}
}
