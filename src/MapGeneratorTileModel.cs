/*
 * A generator tile: an id, a fixed grid position and a list of connections to other tiles by
 * target id. GetConnection returns the first match or null. AddEmptyConnection always appends, so
 * adding the same target twice gives two entries.
 */
using System.Collections.Generic;

public class MapGeneratorTileModel
{
	public int id { get; private set; }

	public Point2D position { get; private set; }

	public List<ConnectionModel> connections { get; private set; }

	public MapGeneratorTileModel(int id, Point2D position)
	{
		this.id = id;
		this.position = position;
		this.connections = new List<ConnectionModel>();
	}

	public ConnectionModel GetConnection(int targetID)
	{
		foreach(ConnectionModel connection in connections)
		{
			if(connection.targetID == targetID)
			{
				return connection;
			}
		}

		return null;
	}

	public void AddEmptyConnection(int targetID, bool disabledDueToOneSide)
	{
		connections.Add(new ConnectionModel(targetID, disabledDueToOneSide, false));
	}
}
