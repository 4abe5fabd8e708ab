using DG.Tweening;

/// <summary>
/// Shown and hidden with the menu, as FacebookButton.
/// </summary>
public class InstagramButton : ButtonView
{
    public void Show()
    {
        button.interactable = true;
        transform.DOKill();
        transform.DOScale(1f, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        button.interactable = false;
        transform.DOKill();
        transform.DOScale(0f, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack);
    }
}
