using strange.extensions.mediation.impl;

/// <summary>
/// Marks a button that plays the click sound (UIButtonSoundMediator).
/// </summary>
public class UIButtonSound : View
{
}
