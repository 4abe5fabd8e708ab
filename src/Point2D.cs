/*
 * An integer grid position with value equality. == and Equals compare coordinates, and the hash
 * mixes them, so equal points hash alike. FromDirection maps each Direction to a unit step, and
 * ToVector3 places the point on the z = 0 plane.
 */
using UnityEngine;

/// <summary>
/// A position on the generator's grid. Two points are equal when their coordinates are.
/// </summary>
public class Point2D
{
	public int x;
	public int y;

	public Point2D(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Returns a fresh instance on each call, so changing its fields affects no other caller.
	/// </summary>
	public static Point2D minusOne { get { return new Point2D(-1, -1); } }

	public static Point2D FromDirection(Direction direction)
	{
		switch(direction)
		{
			case Direction.Up:
				return new Point2D(0, 1);
			case Direction.Right:
				return new Point2D(1, 0);
			case Direction.Down:
				return new Point2D(0, -1);
			default:
				return new Point2D(-1, 0);
		}
	}

	public Vector3 ToVector3()
	{
		return new Vector3(x, y, 0f);
	}

	public static bool operator ==(Point2D a, Point2D b)
	{
		if(ReferenceEquals(a, b))
		{
			return true;
		}

		if(ReferenceEquals(a, null) || ReferenceEquals(b, null))
		{
			return false;
		}

		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(Point2D a, Point2D b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return this == (obj as Point2D);
	}

	public override int GetHashCode()
	{
		return x * 397 ^ y;
	}
}
