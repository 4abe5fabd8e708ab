using UnityEngine.UI;

/// <summary>
/// A click on the button of the same object plays the click sound (only an interactable Button clicks).
/// </summary>
public class UIButtonSoundMediator : BI.Strange.BIMediator<UIButtonSound>
{
    [Inject]
    public SoundService soundService { get; set; }

    public override void OnRegister()
    {
        GetComponent<Button>().onClick.AddListener(soundService.PlayButtonClick);
    }

    public override void OnRemove()
    {
        GetComponent<Button>().onClick.RemoveListener(soundService.PlayButtonClick);
    }
}
