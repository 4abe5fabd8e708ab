// Stand-in for the maker's sound manager (BI.Audio): mode switches (Both = master, SFX, Music) and
// named sounds, printed as "[sound] NAME" while their mode and the master switch are on.
using System.Collections.Generic;
using UnityEngine;

namespace BI.Audio
{
    public class SoundManager
    {
        private readonly Dictionary<SoundToggleMode, bool> modes = new Dictionary<SoundToggleMode, bool>
        {
            { SoundToggleMode.Both, true },
            { SoundToggleMode.SFX, true },
            { SoundToggleMode.Music, true },
        };

        public void SetModeValue(BI.Audio.SoundToggleMode mode, bool value)
        {
            modes[mode] = value;
        }

        public void PlaySfx(string soundName)
        {
            if (modes[SoundToggleMode.Both] && modes[SoundToggleMode.SFX])
            {
                EngineHost.Print("sound", soundName);
            }
        }
    }

    public enum SoundToggleMode
    {
        Both,
        SFX,
        Music,
    }
}
