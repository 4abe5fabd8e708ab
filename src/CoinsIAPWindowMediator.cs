/*
 * Closes the coins purchase window when the coins transaction-completed signal fires. It
 * subscribes on register and unsubscribes on remove.
 */
using System.Xml.Serialization;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using BI.Strange;
using BI.Backend;
using BI.Iap;

public class CoinsIAPWindowMediator : BIMediator<CoinsIAPWindow> {
	[Inject]
	public CoinsIAPTransactionCompletedSignal transactionCompletedSignal { get; set; }

	public override void OnRegister() {
		transactionCompletedSignal.AddListener(OnTransactionCompleted);
	}

	private void OnTransactionCompleted() {
		view.Close();
	}

	/// <summary>
	/// Without this, later dispatches would still reach this mediator after its view is removed.
	/// </summary>
	public override void OnRemove() {
		transactionCompletedSignal.RemoveListener(OnTransactionCompleted);
	}
}
