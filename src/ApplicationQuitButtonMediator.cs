using UnityEngine;

/// <summary>
/// The quit window's button: leaves the application.
/// </summary>
public class ApplicationQuitButtonMediator : ButtonMediator<ApplicationQuitButton>
{
    protected override void OnClick()
    {
        Application.Quit();
    }
}
