/// <summary>
/// Declares a restart button view that adds nothing to ButtonView.
/// </summary>
public class RestartButton : ButtonView
{

}
