using System.Collections.Generic;

/// <summary>
/// Holds the map and the gameplay model of the level being played, and hands the model's MoveCompleted
/// (the moves just made, then all the moves played) and GameplayWon on as signals.
/// </summary>
public class GameplayWrapper
{
    [Inject]
    public MoveCompletedSignal moveCompletedSignal { get; set; }

    [Inject]
    public GameplayModelWonSignal gameplayModelWonSignal { get; set; }

    public GameplayModel gameplayModel { get; private set; }

    public MapModel mapModel { get; private set; }

    public void InitializeGameplay(MapModel mapModel)
    {
        this.mapModel = mapModel;

        gameplayModel = new GameplayModel(mapModel);
        gameplayModel.MoveCompleted += OnMoveCompleted;
        gameplayModel.GameplayWon += OnGameplayWon;
    }

    private void OnMoveCompleted(List<MoveData> moves)
    {
        moveCompletedSignal.Dispatch(moves, gameplayModel.moves);
    }

    private void OnGameplayWon()
    {
        gameplayModelWonSignal.Dispatch();
    }
}
