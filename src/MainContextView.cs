/*
 * Context view that boots MainContext through the BIContextView base, adding no members.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;

public class MainContextView : BI.Strange.BIContextView<MainContext>
{
}
