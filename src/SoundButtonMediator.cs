/*
 * Links the sound button to the saved audio settings and the SoundManager. The view is set from
 * the save on register, and each click advances the mode, saves the new flags and applies them.
 */
using BI.Audio;

public class SoundButtonMediator : ButtonMediator<SoundButtonView>
{
    [Inject] public IPlayerSave playerSave { get; set; }
    [Inject] public SoundManager soundManager { get; set; }

    #region Methods

    public override void OnRegister()
    {
        view.Set(playerSave.sfxEnabled, playerSave.musicEnabled, playerSave.soundsEnabled);
        UpdateManager();
    }

    private void UpdateManager()
    {
        soundManager.SetModeValue(SoundToggleMode.Both, view.both);
        soundManager.SetModeValue(SoundToggleMode.SFX, view.sfx);
        soundManager.SetModeValue(SoundToggleMode.Music, view.music);
    }

    protected override void OnClick()
    {
        // Change must run first so that the save and the manager receive the new mode's flags.
        view.Change();
        playerSave.musicEnabled = view.music;
        playerSave.sfxEnabled = view.sfx;
        playerSave.soundsEnabled = view.both;
        UpdateManager();
    }

    #endregion
}
