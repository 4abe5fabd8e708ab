using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;

namespace TeldaLix.Helpers
{
    public abstract class MapValidator
    {
        protected MapValidator(int[] parameters) { }
        public abstract bool Validate(MapModel mapModel, int parameter = -1);
    }

    public class MapWinnableValidator : TeldaLix.Helpers.MapValidator
    {
        public MapWinnableValidator() : base(new int[0]) { }
        public override bool Validate(MapModel mapModel, int parameter = -1) => default;
    }

    public class ModularRandomizer<T>
    {
        public void Add(T value, int maxCount, float priority, float unknown, bool flag) { }
        public void Initialize() { }
        public T GetRandom() => default;
    }

    public class NotBannedSeedValidator : TeldaLix.Helpers.MapValidator
    {
        public NotBannedSeedValidator() : base(new int[0]) { }
        public override bool Validate(MapModel mapModel, int parameter = -1) => default;
    }

}
