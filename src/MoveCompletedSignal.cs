/*
 * Strange signal whose dispatch carries two separate lists of MoveData values.
 */
using System.Collections.Generic;
using strange.extensions.signal.impl;

public class MoveCompletedSignal : Signal<List<MoveData>, List<MoveData>>
{
}
