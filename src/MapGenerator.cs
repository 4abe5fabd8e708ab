/*
 * Builds a random map from a seed and returns it only if every validator accepts it, otherwise
 * null. Generate seeds Unity's random generator, then picks the map size, tile count and path
 * length. It places tiles on a grid, links each pair of tiles with a clear line between them, and
 * walks a random path that fills links and records each step. Tiles the walk never touched are
 * dropped, and the rest is copied into a MapModel with the steps as hint moves. Each Generate call
 * overwrites the shared fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TeldaLix.Helpers;

public class MapGenerator
{
	private MapGeneratorParameters parameters;

	private List<MapValidator> mapValidators;

	private List<GeneratorMoveData> moves;

	private MapGeneratorMapModel generatedMap;

	private MapModel generatedMapToReturn;

	private ModularRandomizer<ConnectionType> connectionTypeRandomizer;

	private int mapSizeX;

	private int mapSizeY;

	private int pathLenght;

	private int tileCount;

	private int oneSide;

	private int currentTileID;

	/// <summary>
	/// Must run before Generate, which reads these parameters and the validators built here.
	/// </summary>
	public void Initialize(MapGeneratorParameters parameters)
	{
		this.parameters = parameters;
		InitializeValidators();
	}

	private void InitializeValidators()
	{
		this.mapValidators = new List<MapValidator>();

		mapValidators.Add(new MapWinnableValidator());

		mapValidators.Add(new NotBannedSeedValidator());

		mapValidators.Add(new ConnectionsValidator(parameters.minMultiConnectionTiles, parameters.maxSingleConnectionTiles, parameters.maxConnectionsPerTile, parameters.minPathLenght));
	}

	public MapModel Generate(int seed)
	{
		// Seeding first makes the later random choices repeat for the same seed and parameters.
		UnityEngine.Random.InitState(seed);

		RandomizeBaseParameters();
		InitializeStructures();

		GenerateMap();

		CreateMapToReturn();

		if(Validate())
		{
			return this.generatedMapToReturn;
		}
		else
		{
			return null;
		}		
	}

	private void CreateMapToReturn()
	{
		generatedMapToReturn = MapFactory.CreateMap(false);

		for(int x = 0; x < generatedMap.size.x; x++)
		{
			for(int y = 0; y < generatedMap.size.y; y++)
			{
				MapGeneratorTileModel generTile = generatedMap.GetTile(x, y);
				if(generTile != null)
				{
					List<ConnectionModel> conns = new List<ConnectionModel>();

					foreach(var connection in generTile.connections)
					{
						if(connection.filled)
						{
							// Only links that the walk filled become real connections, and the
							// disabled flag on a reverse link is carried over.
							conns.Add(new ConnectionModel(connection.targetID, connection.disabledDueToOneSide, false));
						}
					}

					TileModel tile = TileFactory.CreateTile(generTile.id, generTile.position.ToVector3(), generatedMapToReturn, conns);

					generatedMapToReturn.AddTile(tile);
				}
			}
		}

		foreach(GeneratorMoveData gmd in moves)
		{
			MoveData mv = new MoveData();

			mv.deactivateTip = false;
			mv.simpleUndo = false;
			mv.undo = false;
			// Hints keep walk order. Each hint moves from one tile to the next, with the tip
			// placed on the destination.
			mv.source = generatedMapToReturn.GetTile(gmd.source);
			mv.destination = generatedMapToReturn.GetTile(gmd.destination);
			mv.tipPositionTile = mv.destination;

			generatedMapToReturn.hintData.Add(mv);
		}
	}

	private List<Point2D> GetAllPossibleDirections()
	{
		List<Point2D> result = new List<Point2D>();

		for(int i = 0; i < Enum.GetNames(typeof(Direction)).Length; i++)
		{
			result.Add(Point2D.FromDirection((Direction)i));
		}

		return result;
	}

	private void RandomizeBaseParameters()
	{
		if(this.parameters.mapSizeXMax > this.parameters.mapSizeYMax)
		{
			throw new Exception("Maximum map size X cannot be higher than maximum map size Y!");
		}

		// Integer Range excludes its upper bound, hence the +1. Y is drawn from X upward, so the
		// map is never wider than tall, and the check above keeps that range non-empty. For
		// example, X limits 3 to 5 and a Y maximum of 6 could give X 4, then Y from 4 to 6.
		this.mapSizeX = UnityEngine.Random.Range(this.parameters.mapSizeXMin, this.parameters.mapSizeXMax + 1);
		this.mapSizeY = UnityEngine.Random.Range(this.mapSizeX, this.parameters.mapSizeYMax + 1);
		this.tileCount = UnityEngine.Random.Range(this.parameters.minTiles, this.parameters.maxTiles + 1);
		this.pathLenght = UnityEngine.Random.Range(this.parameters.minPathLenght, this.parameters.maxPathLenght + 1);
	}

	private void InitializeStructures()
	{
		this.generatedMap = new MapGeneratorMapModel(new Point2D(this.mapSizeX, this.mapSizeY));

		this.moves = new List<GeneratorMoveData>();

		this.connectionTypeRandomizer = new ModularRandomizer<ConnectionType>();

		this.connectionTypeRandomizer.Add(ConnectionType.Default, 2, this.parameters.standardPriority, 0f, true);
		this.connectionTypeRandomizer.Add(ConnectionType.OneSide, this.parameters.maxOneSide, this.parameters.oneSidePriority, 0f, false);

		this.connectionTypeRandomizer.Initialize();

		this.currentTileID = 0;
	}

	private void GenerateMap()
	{
		// Order matters: links need every tile placed, the walk needs the links, and deletion
		// needs to know which links were filled.
		RandomizeTiles();
		CreateTileConnections();
		RandomizePath();
		DeleteEmptyTiles();
	}

	private void RandomizeTiles()
	{
		for(int i = 0; i < this.tileCount; i++)
		{
			List<Point2D> bestStartPositions = FindBestStartPositions();
			
			// The loop stops early when no empty cell is left, so fewer than tileCount tiles may
			// be placed.
			if(bestStartPositions == null || bestStartPositions.Count == 0)
			{
				return;
			}

			Point2D startPosition = bestStartPositions[UnityEngine.Random.Range(0, bestStartPositions.Count)];

			this.generatedMap.AddTile(new MapGeneratorTileModel(this.currentTileID++, startPosition));
		}
	}

	private void CreateTileConnections()
	{
		for(int x = 0; x < generatedMap.size.x; x++)
		{
			for(int y = 0; y < generatedMap.size.y; y++)
			{			
				MapGeneratorTileModel tileSource = generatedMap.GetTile(x, y);

				if(tileSource != null)
				{
					for(int x2 = 0; x2 < generatedMap.size.x; x2++)
					{
						for(int y2 = 0; y2 < generatedMap.size.y; y2++)
						{
							// Every ordered pair of cells is visited, but the GetConnection check
							// skips pairs already linked from the other side. As a result, each
							// unobstructed pair gets exactly one link stored on both tiles.
							if(x2 != x || y2 != y)
							{
								MapGeneratorTileModel destination = generatedMap.GetTile(x2, y2);
								if(destination != null && tileSource.GetConnection(destination.id) == null && !IsConnectionObstructed(tileSource, destination))
								{
									tileSource.AddEmptyConnection(destination.id, false);
									destination.AddEmptyConnection(tileSource.id, false);
								}
							}
						}
					}
				}
			}
		}
	}

	private void RandomizePath()
	{
		List<MapGeneratorTileModel> tiles = generatedMap.GetNotNullTiles();

		// The walk starts on a random tile and moves along a link whose two halves are both
		// unfilled, so no link is used twice. It ends early on a tile with no such link.
		MapGeneratorTileModel found = tiles[UnityEngine.Random.Range(0, tiles.Count)];

		for(int i = 0; i < this.pathLenght; i++)
		{
			List<ConnectionModel> allowedConnections = new List<ConnectionModel>();

			foreach(ConnectionModel c in found.connections)
			{
				ConnectionModel c2 = generatedMap.GetTile(c.targetID).GetConnection(found.id);
				if((!c.filled && !c2.filled))
				{
					allowedConnections.Add(c);
				}
			}

			if(allowedConnections.Count == 0)
			{
				return;
			}

			ConnectionModel destination = allowedConnections[UnityEngine.Random.Range(0, allowedConnections.Count)];

			destination.filled = true;
			generatedMap.GetTile(destination.targetID).GetConnection(found.id).filled = true;

			// For a one-side step, only the reverse half, from the destination back to the tile
			// just left, is marked disabled.
			if(this.connectionTypeRandomizer.GetRandom() == ConnectionType.OneSide)
			{
				generatedMap.GetTile(destination.targetID).GetConnection(found.id).disabledDueToOneSide = true;
			}

			GeneratorMoveData moveData = new GeneratorMoveData();

			moveData.source = found.id;
			moveData.destination = destination.targetID;

			found = generatedMap.GetTile(destination.targetID);

			this.moves.Add(moveData);
		}
	}

	private void DeleteEmptyTiles()
	{
		for(int x = 0; x < generatedMap.size.x; x++)
		{
			for(int y = 0; y < generatedMap.size.y; y++)
			{
				MapGeneratorTileModel mapGenTile = generatedMap.GetTile(x, y);

				if(mapGenTile != null)
				{
					bool delete = true;

					foreach(var connection in mapGenTile.connections)
					{
						if(connection.filled)
						{
							delete = false;
							break;
						}
					}

					if(delete)
					{
						// A tile with no filled link was never on the path and is removed from the
						// grid.
						generatedMap.PopTile(mapGenTile.position);
					}
				}
			}
		}
	}

	private bool IsConnectionObstructed(MapGeneratorTileModel source, MapGeneratorTileModel destination)
	{
		int moveX, moveY;

		if(source.position.x > destination.position.x)
		{
			moveX = -1;
		}
		else if(source.position.x < destination.position.x)
		{
			moveX = 1;
		}
		else
		{
			moveX = 0;
		}

		if(source.position.y > destination.position.y)
		{
			moveY = -1;
		}
		else if(source.position.y < destination.position.y)
		{
			moveY = 1;
		}
		else
		{
			moveY = 0;
		}

		int curX = source.position.x;
		int curY = source.position.y;
		int extension = 0;

		Point2D p = Point2D.minusOne;

		// Candidate lines are tried in turn toward the destination. The first starts diagonally;
		// each later one takes extension straight steps along the longer axis, then goes diagonal
		// until the other axis lines up. The first tile met on a line decides: the destination
		// means clear, any other tile means blocked. From (0,0) to (2,3), the first line checks
		// (1,1) and (2,2) and stops short. The next checks (0,1), (1,2) and (2,3) and reaches the
		// destination. A tile on (1,1) would make the pair obstructed.
		if(Mathf.Abs(source.position.x - destination.position.x) <= Mathf.Abs(source.position.y - destination.position.y))
		{
			do
			{
				curX = source.position.x;
				curY = source.position.y + (extension * moveY);

				if(extension == 0)
				{
					curX += moveX;
					curY += moveY;
				}

				p = new Point2D(curX, curY);

				if(generatedMap.GetTile(new Point2D(curX, curY)) == destination) {
					return false;
				}

				if(generatedMap.GetTile(new Point2D(curX, curY)) != null)
				{
					return true;
				}

				while(curX != destination.position.x)
				{
					curX += moveX;
					curY += moveY;

					p = new Point2D(curX, curY);

					if(generatedMap.GetTile(new Point2D(curX, curY)) == destination)
					{
						return false;
					}

					if(generatedMap.GetTile(new Point2D(curX, curY)) != null)
					{
						return true;
					}
				}

				extension++;
			}
			while(p != destination.position);
		}
		else
		{
			// Mirrors the branch above with the axes swapped, for pairs farther apart in x than in
			// y.
			do
			{
				curX = source.position.x + (extension * moveX);
				curY = source.position.y;

				if(extension == 0)
				{
					curX += moveX;
					curY += moveY;
				}

				p = new Point2D(curX, curY);

				if(generatedMap.GetTile(new Point2D(curX, curY)) == destination)
				{
					return false;
				}

				if(generatedMap.GetTile(new Point2D(curX, curY)) != null)
				{
					return true;
				}

				while(curY != destination.position.y)
				{
					curX += moveX;
					curY += moveY;

					p = new Point2D(curX, curY);

					if(generatedMap.GetTile(new Point2D(curX, curY)) == destination)
					{
						return false;
					}

					if(generatedMap.GetTile(new Point2D(curX, curY)) != null)
					{
						return true;
					}
				}

				extension++;
			}
			while(p != destination.position);
		}

		return false;
	}

	private List<Point2D> FindBestStartPositions()
	{
		List<Point2D> empty = generatedMap.GetEmptyPositions();

		if(empty.Count == 0)
		{
			return null;
		}

		List<Point2D> adjacents;
		List<Point2D> result = new List<Point2D>();

		foreach(Point2D p in empty)
		{
			adjacents = generatedMap.GetAdjacentPositions(p);

			bool allNeighboursEmpty = false;

			// A cell is preferred only if GetAdjacentPositions gives one position per Direction
			// value and none of those positions holds a tile.
			if(adjacents.Count == Enum.GetNames(typeof(Direction)).Length)
			{
				allNeighboursEmpty = true;

				foreach(Point2D p2 in adjacents)
				{
					if(generatedMap.GetTile(p2) != null)
					{
						allNeighboursEmpty = false;
						break;
					}
				}
			}

			if(allNeighboursEmpty)
			{
				result.Add(p);
			}
		}

		if(result.Count == 0)
		{
			// If no cell is isolated, every empty cell is allowed, so tiles still get placed as
			// the grid fills up.
			return empty;
		}
		else
		{
			return result;
		}
	}

	private bool Validate()
	{
		foreach(MapValidator v in this.mapValidators)
		{
			// Stops at the first validator that rejects; validators run in the order
			// InitializeValidators added them.
			if(!v.Validate(this.generatedMapToReturn))
			{
				return false;
			}
		}

		return true;
	}

	/// <summary>
	/// One walk step as tile IDs, turned into MoveData hints once the returned map has its tiles.
	/// </summary>
	private class GeneratorMoveData
	{
		public int source;
		public int destination;
	}
	
	private enum ConnectionType
	{
		Default = 0,
		OneSide = 1
	}
}
