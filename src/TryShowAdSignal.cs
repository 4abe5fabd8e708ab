/*
 * A signal dispatched with one bool, which each listener receives.
 */
using strange.extensions.signal.impl;

public class TryShowAdSignal : Signal<bool> {}
