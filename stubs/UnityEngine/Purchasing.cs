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

namespace UnityEngine.Purchasing
{
    public class IAPButton : MonoBehaviour
    {
        public string productId;
    }

    public class Product
    {
        public ProductDefinition definition { get; }
    }

    public class ProductDefinition
    {
        public string id { get; }
    }

    public enum PurchaseFailureReason
    {
        UserCancelled,
    }

}
