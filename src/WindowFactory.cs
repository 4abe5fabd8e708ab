using UnityEngine;
using BI.Windows;

/// <summary>
/// Creates the game's windows from their prefabs. A window is created at the root of the current
/// scene, outside any context view, so its views register with the first context (MainContext).
/// </summary>
public class WindowFactory : MonoBehaviour
{
    [SerializeField]
    private LoaderWindow loaderPrefab;
    [SerializeField]
    private Window errorWindowPrefab;
    [SerializeField]
    private IAPWindow iapWindowPrefab;
    [SerializeField]
    private CoinsIAPWindow coinsIAPWindowPrefab;
    [SerializeField]
    private Window applicationQuitWindowPrefab;
    [SerializeField]
    private Window rateWindowPrefab;

    [Inject]
    public BI.Analytics.IAnalyticsService analyticsService { get; set; }

    public Window CreateErrorWindow()
    {
        return Instantiate(errorWindowPrefab);
    }

    public Window CreateApplicationQuitWindow()
    {
        return Instantiate(applicationQuitWindowPrefab);
    }

    // The rate window may open at a level change, just before the next screen loads: it is kept across the load.
    public Window CreateRateWindow()
    {
        Window rateWindow = Instantiate(rateWindowPrefab);
        DontDestroyOnLoad(rateWindow.gameObject);
        return rateWindow;
    }

    public LoaderWindow CreateLoader(float hideAfter)
    {
        LoaderWindow loader = Instantiate(loaderPrefab);
        loader.hideAfter = hideAfter;
        return loader;
    }

    public Window CreateCoinsIAPWindow(string origin)
    {
        CoinsIAPWindow coinsIAPWindow = Instantiate(coinsIAPWindowPrefab);
        coinsIAPWindow.Initialize(origin);
        return coinsIAPWindow.GetComponent<Window>();
    }

    public Window CreateIAPWindow(string origin)
    {
        IAPWindow iapWindow = Instantiate(iapWindowPrefab);
        iapWindow.Initialize(origin);
        return iapWindow.GetComponent<Window>();
    }
}
