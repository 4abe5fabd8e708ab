/*
 * A parameterless signal; IAPWindowMediator listens to it to close its window.
 */
using UnityEngine;
using strange.extensions.signal.impl;

public class IAPTransactionCompletedSignal : Signal { }
