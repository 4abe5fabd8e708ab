/*
 * Declares a signal and the command meant to run on it. When executed, the command asks the
 * cross-promotion model to try showing its promo, but only after the player save says onboarding
 * was displayed.
 */
using UnityEngine;

public class TryShowCrossPromoSignal : strange.extensions.signal.impl.Signal { }
public class TryShowCrossPromoCommand : strange.extensions.command.impl.Command
{
    [Inject]
	public CrossPromoModel crossPromoModel { get; set; }
    [Inject]
    public IQConfigProvider iqProvider { get; set; }
    [Inject]
    public WindowFactory windowFactory { get; set; }
    [Inject]
    public IPlayerSave playerSave { get; set; }

    public override void Execute()
    {
        // Until onboarding has been displayed, executing the command has no effect.
        if (playerSave.isOnboardingDisplayed)
        {
            crossPromoModel.TryShow();
        }
    }
}
