/*
 * Signal carrying PlayerInputData; MainContext binds it to HandlePlayerInputCommand.
 */
using strange.extensions.signal.impl;

public class HandlePlayerInputSignal : Signal<PlayerInputData> {}
