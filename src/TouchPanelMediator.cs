using UnityEngine;
using static GamePlayControllerScript;

/// <summary>
/// The panel is covered, with the pause text, while the menu is open, and the game is paused
/// meanwhile. A touch on the covered panel closes the menu.
/// </summary>
public class TouchPanelMediator : BI.Strange.BIMediator<TouchPanelView>
{
    [Inject]
    public ShowHideMenuSignal menuSignal { get; set; }

    public override void OnRegister()
    {
        menuSignal.AddListener(OnMenuSignal);
        view.Touched += OnTouched;
    }

    public override void OnRemove()
    {
        menuSignal.RemoveListener(OnMenuSignal);
        view.Touched -= OnTouched;
    }

    private void OnMenuSignal(bool on)
    {
        view.covered = on;

        // Only a running level pauses, and only a paused one resumes: a passed or failed level stays so.
        string state = GamePlayControllerScript.instance.GetGameState();
        if (on && GameState.IS_PLAYING.ToString().Equals(state))
        {
            GamePlayControllerScript.instance.SetGameState(GameState.IS_PAUSED.ToString());
        }
        else if (!on && GameState.IS_PAUSED.ToString().Equals(state))
        {
            GamePlayControllerScript.instance.SetGameState(GameState.IS_PLAYING.ToString());
        }
    }

    private void OnTouched(Vector2 position)
    {
        if (view.covered)
        {
            menuSignal.Dispatch(false);
        }
    }
}
