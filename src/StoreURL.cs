/// <summary>
/// The store page of an app, from its bundle id.
/// </summary>
public static class StoreURL
{
    public static string GetStoreURL(string bundleId)
    {
        return "https://play.google.com/store/apps/details?id=" + bundleId;
    }
}
