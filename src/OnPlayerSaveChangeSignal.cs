/*
 * Signal without payload; MainContext binds it as a cross-context singleton.
 */
using strange.extensions.signal.impl;

public class OnPlayerSaveChangeSignal : Signal {}
