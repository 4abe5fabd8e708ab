/*
 * Defines the level selection context on BIContext, whose mapBindings adds no bindings, plus its
 * context view type.
 */
using UnityEngine;
using strange.extensions.context.impl;
using BI.Localization;
using BI.Strange;

public class LevelSelectionContext : BIContext {
    public LevelSelectionContext(ContextView view) : base(view) {

    }

    protected override void mapBindings() {
    }
}

public class LevelSelectionContextView : BIContextView<LevelSelectionContext> {
}
