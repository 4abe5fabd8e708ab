/// <summary>
/// Bound to InstagramButton in GameplayUIContext; neither the view nor a signal gives it anything to do.
/// </summary>
public class InstagramButtonMediator : ButtonMediator<InstagramButton>
{
}
