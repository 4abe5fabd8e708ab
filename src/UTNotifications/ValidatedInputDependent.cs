using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
	[RequireComponent(typeof(Button))]
	public class ValidatedInputDependent : MonoBehaviour 
	{
		// when push notifications are disabled we don't want to block any commands such as
		// cancel and clear all
		public bool AllowWhenPushDisabled = false;
		public ValidatedInputField[] ValidatedInputFields;

		Button button;
		
		void Start()
		{
			// With the behaviour disabled, Update never runs and the button keeps its own
			// interactable state.
			if (AllowWhenPushDisabled && !PushNotificationsEnabled())
			{
				// disable this behaviour
				this.enabled = false;
				return;
			}

			button = GetComponent<Button>();
		}

		void Update()
		{
			bool interactable = true;
			// Every field must match. An empty array leaves the button interactable.
			foreach (ValidatedInputField inputField in ValidatedInputFields)
			{
				if (inputField.IsValid() == false) 
				{
					interactable = false;
					break;
				}
			}
			button.interactable = interactable;
		}

		bool PushNotificationsEnabled()
		{
			// Push counts as enabled if either Firebase or Amazon is on.
			return Settings.Instance.PushNotificationsEnabledFirebase ||
				Settings.Instance.PushNotificationsEnabledAmazon;
		}
	}
}
