/*
 * Stores one 32-bit value per level ID in a packed byte array, four bytes per ID counted from
 * rangeFrom.
 */
using System;
using UnityEngine;

public class BakedLevelsContainer : ScriptableObject
{
	public int generatorParametersID;

	public int rangeFrom;
	public int rangeTo;

	public byte[] data;

	public int GetLevelData(int levelID)
	{
		if ((levelID < this.rangeFrom) || (levelID > this.rangeTo))
		{
			return -1;
		}

		// Out-of-range IDs give -1. With rangeFrom 10, level 12 reads bytes 8 to 11.
		return BitConverter.ToInt32(this.data, (levelID - this.rangeFrom) * 4);
	}
}
