/// <summary>
/// A ButtonView with no members of its own; InstagramButtonMediator mediates it.
/// </summary>
public class InstagramButton : ButtonView
{
}
