/*
 * Button view that only exposes its coins purchase window's origin for analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using BI.Windows;

public class CoinsIAPWindowNeverButton : ButtonView {
	[SerializeField]
	private CoinsIAPWindow iapWindow;

	public string origin {
		get { return iapWindow.origin; }
	}
}
