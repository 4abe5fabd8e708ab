using System;
using System.Collections.Generic;

namespace TeldaLix.Helpers
{
	/// <summary>
	/// Refuses the maps of banned seeds. The generator does not pass the seed to its validators,
	/// so MapGeneratorWrapper sets currentSeed before each try.
	/// </summary>
	public class NotBannedSeedValidator : MapValidator
	{
		public static List<int> bannedSeeds = new List<int>();

		public static int currentSeed = -1;

		public NotBannedSeedValidator() : base(bannedSeeds.ToArray())
		{
		}

		public override bool Validate(MapModel mapModel, int parameter = -1)
		{
			return Array.IndexOf(parameters, currentSeed) < 0;
		}
	}
}
