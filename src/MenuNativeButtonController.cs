/// <summary>
/// The native back-button priority holder of the in-game menu (GameplayUIContext injects it).
/// </summary>
public class MenuNativeButtonController : BI.Windows.NativeButtonController
{
}
