/*
 * Keeps a toggle's state across sessions in PlayerPrefs as 1 or 0, under a key from
 * SampleUtils.UniqueName of the transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
	[RequireComponent(typeof(Toggle))]
	public class RememberValueToggle : MonoBehaviour 
	{
		private Toggle toggle;
		private string uniqueName;

		void Awake()
		{
			toggle = GetComponent<Toggle>();
			uniqueName = SampleUtils.UniqueName(transform);

			// The saved value is applied before the listener is added, so loading does not write
			// it straight back; with nothing saved the toggle keeps its current state.
			toggle.isOn = (PlayerPrefs.GetInt(uniqueName, toggle.isOn ? 1 : 0) != 0);
			toggle.onValueChanged.AddListener(OnValueChanged);
		}

		void OnValueChanged(bool value)
		{
			PlayerPrefs.SetInt(uniqueName, value ? 1 : 0);
		}
	}
}
