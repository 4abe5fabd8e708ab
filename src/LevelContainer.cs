using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The levels that are not generated from their ID: custom levels (LevelObjects saved by the map editor,
/// in Resources/CustomLevels, found by their id) and baked ranges (BakedLevelsContainers in
/// Resources/BakedLevels, a seed for each level of their range and the generator parameters ID).
/// </summary>
public class LevelContainer
{
	public const string CUSTOM_LEVELS_DIR = "CustomLevels";

	public const string BAKED_LEVELS_DIR = "BakedLevels";

	private Dictionary<int, LevelObject> customLevels;

	private BakedLevelsContainer[] bakedLevels;

	public LevelContainer()
	{
		customLevels = new Dictionary<int, LevelObject>();

		foreach(LevelObject level in Resources.LoadAll<LevelObject>(CUSTOM_LEVELS_DIR))
		{
			customLevels[level.id] = level;
		}

		bakedLevels = Resources.LoadAll<BakedLevelsContainer>(BAKED_LEVELS_DIR);
	}

	public bool HasCustomLevel(int levelID)
	{
		return customLevels.ContainsKey(levelID);
	}

	public LevelObject GetCustomLevel(int levelID)
	{
		return customLevels[levelID];
	}

	public bool HasBakedLevel(int levelID)
	{
		return FindBakedLevels(levelID) != null;
	}

	// the level's baked seed and its generator parameters ID
	public Tuple<int, int> GetBakedLevelDataAndParametersID(int levelID)
	{
		BakedLevelsContainer container = FindBakedLevels(levelID);

		return new Tuple<int, int>(container.GetLevelData(levelID), container.generatorParametersID);
	}

	private BakedLevelsContainer FindBakedLevels(int levelID)
	{
		foreach(BakedLevelsContainer container in bakedLevels)
		{
			if(levelID >= container.rangeFrom && levelID <= container.rangeTo)
			{
				return container;
			}
		}

		return null;
	}
}
