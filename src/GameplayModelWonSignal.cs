/*
 * A strange signal without arguments; GameplayWrapper dispatches it when its model reports
 * GameplayWon.
 */
using strange.extensions.signal.impl;

public class GameplayModelWonSignal : Signal {}
