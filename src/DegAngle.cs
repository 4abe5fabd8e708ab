using UnityEngine;

/// <summary>
/// An angle in degrees, kept in [0, 360), measured clockwise from up (a trail rotated by -val about z
/// points along the vector).
/// </summary>
public struct DegAngle
{
	public float val;

	public DegAngle(float val)
	{
		this.val = ((val % 360f) + 360f) % 360f;
	}

	public static DegAngle GetVectorAngle(Vector2 vector)
	{
		return new DegAngle((float)(System.Math.Atan2(vector.x, vector.y) * 180.0 / System.Math.PI));
	}

	// the middle of the section that goes clockwise from "from" to "to"
	public static DegAngle FindCenterAngle(DegAngle from, DegAngle to)
	{
		return new DegAngle(from.val + GetSectionLength(from, to) / 2f);
	}

	// the length of the section that goes clockwise from "from" to "to"
	public static float GetSectionLength(DegAngle from, DegAngle to)
	{
		return new DegAngle(to.val - from.val).val;
	}

	public static bool operator <(DegAngle a, DegAngle b)
	{
		return a.val < b.val;
	}

	public static bool operator >(DegAngle a, DegAngle b)
	{
		return a.val > b.val;
	}

	public static bool operator <=(DegAngle a, DegAngle b)
	{
		return a.val <= b.val;
	}

	public static bool operator >=(DegAngle a, DegAngle b)
	{
		return a.val >= b.val;
	}
}
