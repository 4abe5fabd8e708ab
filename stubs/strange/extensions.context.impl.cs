using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
    }

}
