/*
 * Keeps its game object inactive until Manager reports initialization, then activates it; if
 * Manager is already initialized at Start, the object simply stays active.
 */
using UnityEngine;

namespace UTNotifications
{
	public class WaitForInitialized : MonoBehaviour
	{
		void Start()
		{
			if (Manager.Instance.Initialized == false)
			{
				Manager.Instance.OnInitialized += OnInitialized;
				gameObject.SetActive(false);
			}
		}

		void OnDestroy()
		{
			// Drops the subscription in case the object is destroyed before initialization fires.
			if (Manager.Instance != null)
			{
				Manager.Instance.OnInitialized -= OnInitialized;
			}
		}

		void OnInitialized()
		{
			gameObject.SetActive(true);
			// unsubscribe now we are done
			Manager.Instance.OnInitialized -= OnInitialized;
		}
	}
}
