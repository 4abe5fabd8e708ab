/*
 * Closes the purchase window when a transaction-completed signal fires. When registered, it also
 * records in the player save the day the window was shown.
 */
using System;
using System.Xml.Serialization;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using UnityEngine;
using BI.Strange;
using BI.Backend;
using BI.Iap;

public class IAPWindowMediator : BIMediator<IAPWindow>
{
	[Inject]
	public IAPTransactionCompletedSignal transactionCompletedSignal { get; set; }

	[Inject]
	public IPlayerSave playerSave { get; set; }

	public override void OnRegister()
	{
		transactionCompletedSignal.AddListener(OnTransactionCompleted);

		// Encodes the local date as year times 1000 plus day of year, so year Y, day 45 gives
		// Y*1000+45. Because a day of year is always below 1000, a later day always compares
		// greater.
		playerSave.lastIAPWindowShown = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
	}

	private void OnTransactionCompleted()
	{
		view.Close();
	}

	/// <summary>
	/// Unsubscribing stops later dispatches from reaching this mediator after its view is removed.
	/// </summary>
	public override void OnRemove()
	{
		transactionCompletedSignal.RemoveListener(OnTransactionCompleted);
	}
}
