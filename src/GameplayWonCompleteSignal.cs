/*
 * A strange signal without arguments, raised through Dispatch.
 */
using strange.extensions.signal.impl;

public class GameplayWonCompleteSignal : Signal {}
