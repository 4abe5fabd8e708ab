/*
 * Signal carrying a MapModel and a bool; MainContext binds it to InitializeGameplayCommand.
 */
using strange.extensions.signal.impl;

public class InitializeGameplaySignal : Signal<MapModel, bool> {}
