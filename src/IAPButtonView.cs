/*
 * Exposes the product ID and window origin from its serialized IAP button and window, which the
 * mediator reads for analytics.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPButtonView : ButtonView {

	[SerializeField]
	private IAPButton iapButton;
	[SerializeField]
	private IAPWindow iapWindow;

	public string productID{ get { return iapButton.productId; } }
	public string origin { get { return iapWindow.origin; } }
}
