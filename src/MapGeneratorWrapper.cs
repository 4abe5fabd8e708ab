using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using TeldaLix.Helpers;

/// <summary>
/// Generates the map of a level: from a seed taken from the level ID (the same map for the same ID) with
/// the parameters of parametersID, or from the baked seed. While the validators refuse a map it tries the
/// next seed; level seeds are LEVEL_SEED_STEP apart so that neighbouring levels do not reach the same one.
/// MapGenerated(map, seed) is raised on the next frame, after GenerateMap has returned.
/// </summary>
public class MapGeneratorWrapper
{
	public const string PARAMETERS_DIR = "MapGeneratorParameters/";

	public const int LEVEL_SEED_STEP = 1000;

	public event UnityAction<MapModel, int> MapGenerated;

	private Runner runner;

	public void GenerateMap(int levelID, int bakedData, int parametersID)
	{
		MapGenerator mapGenerator = new MapGenerator();
		mapGenerator.Initialize((MapGeneratorParameters)Resources.Load(PARAMETERS_DIR + parametersID, typeof(MapGeneratorParameters)));

		int seed = bakedData == -1 ? levelID * LEVEL_SEED_STEP : bakedData;
		MapModel map = null;

		while(map == null)
		{
			NotBannedSeedValidator.currentSeed = seed;
			map = mapGenerator.Generate(seed);

			if(map == null)
			{
				seed++;
			}
		}

		if(!runner)
		{
			runner = new GameObject("MapGeneratorWrapper").AddComponent<Runner>();
			Object.DontDestroyOnLoad(runner.gameObject);
		}

		runner.StartCoroutine(RaiseMapGenerated(map, seed));
	}

	private IEnumerator RaiseMapGenerated(MapModel map, int seed)
	{
		yield return null;

		if(MapGenerated != null)
		{
			MapGenerated(map, seed);
		}
	}

	// runs the wrapper's coroutines
	private class Runner : MonoBehaviour
	{
	}
}
