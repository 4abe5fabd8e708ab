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

namespace BI.Save
{
    public class BasePlayerSave<TCloud, TLocal> : MonoBehaviour
    {
        protected TCloud cloudSaveData;
        protected TLocal localSaveData;
        protected bool isLocalUpdateFromCloudRequired;
        protected UnityAction OnChange;
        protected void SyncLocal() { }
        protected void SyncCloud() { }
        public void Initialize(ISaveService cloudSaveService, ISaveService localSaveService) { }
    }

    public interface ISaveService
    {
    }

    public abstract class BaseSaveData
    {
        public abstract void Merge(BI.Save.BaseSaveData data);
    }

}
