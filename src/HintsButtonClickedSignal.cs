/*
 * Parameterless StrangeIoC signal, dispatched by the yes-hints button mediator on click.
 */
using UnityEngine;

using strange.extensions.signal.impl;

public class HintsButtonClickedSignal : Signal {}
