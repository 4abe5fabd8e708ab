/*
 * View for the coins purchase window. Initialize stores the origin string, which both buttons read
 * back for analytics, and raises the native button controller's priority. Close hides the window
 * and lowers that priority again.
 */
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.Purchasing;
using BI.Analytics;
using BI.Backend;
using BI.Strange;
using BI.Iap;
using BI.Windows;

public class CoinsIAPWindow : View {
	[SerializeField]
	private Window window;
	[SerializeField]
	private NativeButtonController nativeButtonController;

	public string origin { get; private set; }

	/// <summary>
	/// Call this before any button reads origin, which stays null until then.
	/// </summary>
	public void Initialize(string origin) {
		this.origin = origin;
		if (nativeButtonController != null)
			nativeButtonController.overridedPriority = 55;
	}

	public void Close() {
		window.Hide(false);
		if (nativeButtonController != null)
			nativeButtonController.overridedPriority = -5;
	}
}
