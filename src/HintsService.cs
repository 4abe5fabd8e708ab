/// <summary>
/// Gates hint delivery: Initialize builds the HintsModel and, on tutorial maps, starts enabled with
/// hint rights. ScheduleHintExtraction arms one request; GetHint returns a hint only while enabled
/// and scheduled, clearing the schedule so each request yields at most one hint, otherwise null.
/// Initialize must run first, since GetHint uses the model it builds and passes whether levelID is
/// 1.
/// </summary>
public class HintsService {

    public bool enabled { get; private set; }
    public bool hintRightsAcquired { get; set; }
    public bool tutorial { get; private set; }

    private HintsModel hintsModel;
    private int levelID;
    private bool scheduled;

    public bool readyToProvide { get { return enabled && scheduled; } }

    public void Initialize(GameplayModel gameplayModel, int levelID)
    {
        hintsModel = new HintsModel(gameplayModel);
        tutorial = gameplayModel.mapModel.tutorial;
        this.levelID = levelID;
        enabled = tutorial;
        hintRightsAcquired = tutorial;
    }

    public void Disable()
    {
        enabled = false;
    }

    public void SwitchEnabled()
    {
        enabled = !enabled;
    }

    public void ScheduleHintExtraction()
    {
        scheduled = true;
    }

    public HintData GetHint()
    {
        if (enabled && scheduled)
        {
            scheduled = false;
            return hintsModel.GetNextHint(levelID == 1);
        }
        else
            return null;
    }
}
