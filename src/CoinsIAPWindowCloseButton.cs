/*
 * Button view that exposes its window's origin and forwards Close to that window for its mediator.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using BI.Windows;
using BI.Iap;

public class CoinsIAPWindowCloseButton : ButtonView {
	[SerializeField]
	private CoinsIAPWindow iapWindow;

	public string origin {
		get { return iapWindow.origin; }
	}

	public void Close() {
		iapWindow.Close();
	}
}
