// Stand-in for the maker's sound manager (BI.Audio): mode switches (Both = master, SFX, Music), kept in
// PlayerPrefs across starts as a device's sound manager keeps them, and named sounds, printed as
// "[sound] NAME" while their mode and the master switch are on.
using UnityEngine;

namespace BI.Audio
{
    public class SoundManager
    {
        public void SetModeValue(BI.Audio.SoundToggleMode mode, bool value)
        {
            PlayerPrefs.SetInt("SoundManager." + mode, value ? 1 : 0);
        }

        private static bool IsOn(SoundToggleMode mode)
        {
            return PlayerPrefs.GetInt("SoundManager." + mode, 1) == 1;
        }

        public void PlaySfx(string soundName)
        {
            if (IsOn(SoundToggleMode.Both) && IsOn(SoundToggleMode.SFX))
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
