/// <summary>
/// The icon keeps the colour the scene gives it: the signals its colour methods would follow
/// (StartGameplaySignal, GameplayWonCompleteSignal) are never dispatched.
/// </summary>
public class GiftIconMediator : BI.Strange.BIMediator<GiftIconView>
{
}
