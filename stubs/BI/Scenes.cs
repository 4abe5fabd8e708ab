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

namespace BI.Scenes
{
    public static class SceneController
    {
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) { }
    }

}
