/*
 * Holds the generator's grid, a size.x by size.y array with at most one tile per cell. AddTile
 * places a tile and throws if the cell is occupied; PopTile removes one. Lookups by coordinates
 * return null off the grid. Lookup by id scans every occupied cell.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The generator's grid: at most one tile on each position of size.x by size.y.
/// </summary>
public class MapGeneratorMapModel
{
	private MapGeneratorTileModel[,] tiles;

	public Point2D size { get; private set; }

	public MapGeneratorMapModel(Point2D size)
	{
		this.size = size;
		this.tiles = new MapGeneratorTileModel[size.x, size.y];
	}

	public MapGeneratorTileModel GetTile(int x, int y)
	{
		if(!IsInside(x, y))
		{
			return null;
		}

		return tiles[x, y];
	}

	public MapGeneratorTileModel GetTile(Point2D position)
	{
		return GetTile(position.x, position.y);
	}

	/// <summary>
	/// Scans the cells in x-then-y order. If two tiles share an id, the first one found wins; an
	/// absent id gives null.
	/// </summary>
	public MapGeneratorTileModel GetTile(int id)
	{
		foreach(MapGeneratorTileModel tile in GetNotNullTiles())
		{
			if(tile.id == id)
			{
				return tile;
			}
		}

		return null;
	}

	public void AddTile(MapGeneratorTileModel tile)
	{
		// GetTile returns null off the grid, so an outside position passes this check, and the
		// array write below then throws IndexOutOfRangeException.
		if(GetTile(tile.position) != null)
		{
			throw new Exception("Already occupied!");
		}

		tiles[tile.position.x, tile.position.y] = tile;
	}

	public MapGeneratorTileModel PopTile(Point2D position)
	{
		// For an off-grid or empty position this returns null and leaves the grid unchanged.
		MapGeneratorTileModel tile = GetTile(position);

		if(tile != null)
		{
			tiles[position.x, position.y] = null;
		}

		return tile;
	}

	public List<MapGeneratorTileModel> GetNotNullTiles()
	{
		List<MapGeneratorTileModel> result = new List<MapGeneratorTileModel>();

		for(int x = 0; x < size.x; x++)
		{
			for(int y = 0; y < size.y; y++)
			{
				if(tiles[x, y] != null)
				{
					result.Add(tiles[x, y]);
				}
			}
		}

		return result;
	}

	public List<Point2D> GetEmptyPositions()
	{
		List<Point2D> result = new List<Point2D>();

		for(int x = 0; x < size.x; x++)
		{
			for(int y = 0; y < size.y; y++)
			{
				if(tiles[x, y] == null)
				{
					result.Add(new Point2D(x, y));
				}
			}
		}

		return result;
	}

	// the positions next to the given one, in each direction, that lie on the grid
	public List<Point2D> GetAdjacentPositions(Point2D position)
	{
		List<Point2D> result = new List<Point2D>();

		// Results follow the order of the Direction enum. Near an edge, offsets that lead off the
		// grid are dropped.
		foreach(Direction direction in Enum.GetValues(typeof(Direction)))
		{
			Point2D offset = Point2D.FromDirection(direction);

			if(IsInside(position.x + offset.x, position.y + offset.y))
			{
				result.Add(new Point2D(position.x + offset.x, position.y + offset.y));
			}
		}

		return result;
	}

	private bool IsInside(int x, int y)
	{
		return x >= 0 && y >= 0 && x < size.x && y < size.y;
	}
}
