/// <summary>
/// Cross promotion of other apps. No campaign is configured in this build, so there is nothing to
/// show.
/// </summary>
public class CrossPromoModel
{
    public void TryShow()
    {
    }
}
