using UnityEngine;
using BI.Strange;
using strange.extensions.context.impl;
using strange.framework.api;

public class MapEditorContext : BIContext
{
  public MapEditorContext(ContextView view) : base(view)
  {
  }

  protected override void mapBindings()
  {
  }

  protected override void postBindings()
  {
    base.postBindings();
    ((IInstanceProvider)injectionBinder).GetInstance<InitializeEditorSignal>().Dispatch();
  }
}
