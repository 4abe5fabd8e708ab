/// <summary>
/// Asks the device's package manager whether an app is installed. Only Android has one; off Android
/// no app is installed.
/// </summary>
public static class PackageManagerAsistant
{
    public static bool IsAppInstalled(string bundleId)
    {
        return false;
    }
}
