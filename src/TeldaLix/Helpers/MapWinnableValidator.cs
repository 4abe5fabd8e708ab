namespace TeldaLix.Helpers
{
	/// <summary>
	/// Plays the map's hint moves on a clone of the map, from the first hint's source (or the map's tip),
	/// and accepts the map when they are all possible and end in victory.
	/// </summary>
	public class MapWinnableValidator : MapValidator
	{
		public MapWinnableValidator() : base(new int[0])
		{
		}

		public override bool Validate(MapModel mapModel, int parameter = -1)
		{
			if(mapModel.hintData.Count == 0)
			{
				return false;
			}

			MapModel clone = mapModel.Clone();
			GameplayModel gameplayModel = new GameplayModel(clone);

			if(clone.tip == -1)
			{
				clone.tip = clone.hintData[0].source.id;
			}

			foreach(MoveData hint in clone.hintData)
			{
				if(clone.tip != hint.source.id)
				{
					return false;
				}

				MovePossibleData movePossibleData = gameplayModel.CanPlayerMove(hint.destination.id);

				if(!movePossibleData.isPossible || movePossibleData.undo)
				{
					return false;
				}

				gameplayModel.HandlePlayerMove(hint.destination.id);
			}

			return gameplayModel.CheckVictoryConditions();
		}
	}
}
