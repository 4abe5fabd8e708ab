/*
 * Keeps an input field's text across sessions in PlayerPrefs, under a key from
 * SampleUtils.UniqueName of the transform.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
	[RequireComponent(typeof(InputField))]
	public class RememberValueInputField : MonoBehaviour 
	{
		private InputField inputField;
		private string uniqueName;

		void Awake()
		{
			inputField = GetComponent<InputField>();
			uniqueName = SampleUtils.UniqueName(transform);

			// The current text is the default, so with nothing saved the field keeps its own
			// value; a value is saved only when editing ends.
			inputField.text = PlayerPrefs.GetString(uniqueName, inputField.text);
			inputField.onEndEdit.AddListener(OnEndEdit);
		}

		void OnEndEdit(string value)
		{
			PlayerPrefs.SetString(uniqueName, value);
		}
	}
}
