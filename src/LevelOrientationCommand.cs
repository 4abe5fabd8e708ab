/*
 * Chooses where the current level's map comes from and passes the resulting MapModel on through
 * InitializeGameplaySignal. A custom level asset is deserialized at once. A baked level, or any
 * other ID, is generated by MapGeneratorWrapper, and the command stays retained until its
 * MapGenerated callback runs. Before any of this, a non-special level after the first started game
 * dispatches TryShowAdSignal with false.
 */
using strange.extensions.command.impl;

public class LevelOrientationBeginSignal : strange.extensions.signal.impl.Signal
{
}

public class LevelOrientationSignal : strange.extensions.signal.impl.Signal
{

}

public class LevelOrientationCommand : Command
{
    [Inject]
    public IQConfigProvider iqProvider { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    [Inject]
    public MapGeneratorWrapper mapGeneratorWrapper { get; set; }

    [Inject]
    public InitializeGameplaySignal initializeGameplaySignal { get; set; }

    [Inject]
    public LevelContainer levelContainer { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public TryShowAdSignal tryShowAdSignal { get; set; }

    public override void Execute()
    {
        if (currentGameplayInfo.special == false && currentGameplayInfo.gamesStarted > 0) {
            tryShowAdSignal.Dispatch(false);
        }

        if (levelContainer.HasCustomLevel(currentGameplayInfo.currentLevelID))
        {
            // deserialize map
            initializeGameplaySignal.Dispatch(MapSerializer.Deserialize(levelContainer.GetCustomLevel(currentGameplayInfo.currentLevelID)), true);
        }
        else if (levelContainer.HasBakedLevel(currentGameplayInfo.currentLevelID))
        {
            // The handler is attached before GenerateMap so that a MapGenerated raised during the
            // call is still caught.
            mapGeneratorWrapper.MapGenerated += OnMapGenerated;
            Tuple<int, int> data = levelContainer.GetBakedLevelDataAndParametersID(currentGameplayInfo.currentLevelID);
            mapGeneratorWrapper.GenerateMap(-1, data.first, data.second);
            // Retain keeps the command alive after Execute returns so OnMapGenerated can run; the
            // Release in that handler ends it.
            Retain();
        }
        else {
            mapGeneratorWrapper.MapGenerated += OnMapGenerated;
            mapGeneratorWrapper.GenerateMap(currentGameplayInfo.currentLevelID, -1, 0);
            Retain();
        }
    }

    public void OnMapGenerated(MapModel mapModel, int seed)
    {
        // Unsubscribing first stops a later MapGenerated from reaching this finished command.
        mapGeneratorWrapper.MapGenerated -= OnMapGenerated;

        initializeGameplaySignal.Dispatch(mapModel, true);
        Release();
    }
}
