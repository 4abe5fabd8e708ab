using UnityEngine;

/// <summary>
/// The game's sound effects, each a named sound played through the SoundManager (which keeps the
/// player's sound switches).
/// </summary>
public class SoundService : MonoBehaviour
{
    [Inject]
    public BI.Audio.SoundManager soundManager { get; set; }

    public void PlayButtonClick() { soundManager.PlaySfx("buttonClick"); }
    public void PlayCameraShutter() { soundManager.PlaySfx("cameraShutter"); }
    public void PlayWinSound() { soundManager.PlaySfx("win"); }
    public void PlayEliminateCubesSound() { soundManager.PlaySfx("eliminateCubes"); }
    public void PlayShowSummationSound() { soundManager.PlaySfx("showSummation"); }
    public void PlaySlowDownSound() { soundManager.PlaySfx("slowDown"); }
    public void PlaySpeedUpSound() { soundManager.PlaySfx("speedUp"); }
}
