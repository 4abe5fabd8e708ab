/*
 * Button view that only exposes its purchase window's origin for analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using BI.Windows;

public class IAPWindowNeverButton : ButtonView
{
	[SerializeField]
	private IAPWindow iapWindow;

	public string origin
	{
		get { return iapWindow.origin; }
	}
}
