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

namespace BI.Audio
{
    public class SoundManager
    {
        public void SetModeValue(BI.Audio.SoundToggleMode mode, bool value) { }
    }

    public enum SoundToggleMode
    {
        Both,
        SFX,
        Music,
    }

}
