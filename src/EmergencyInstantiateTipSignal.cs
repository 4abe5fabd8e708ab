/*
 * A strange signal that hands one int to each listener on Dispatch.
 */
using strange.extensions.signal.impl;

public class EmergencyInstantiateTipSignal : Signal<int> {}
