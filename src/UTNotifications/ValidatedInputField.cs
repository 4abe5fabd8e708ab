/*
 * Checks an input field's text against RequiredPattern and shows the child named "Incorrect" while
 * the text does not match; IsValid is public for other components.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using UnityEngine.UI;

namespace UTNotifications
{
	[RequireComponent(typeof(InputField))]
	public class ValidatedInputField : MonoBehaviour
	{
		// regex pattern required for valid text
		public string RequiredPattern;
		private Regex regex;

		private InputField inputField;
		// child gameobject displayed when invalid
		private GameObject incorrect;

		void Awake()
		{
			// RequiredPattern must be set by Awake, and a child named "Incorrect" must exist, or
			// Find returns null and the next access throws.
			regex = new Regex(RequiredPattern);
			inputField = GetComponent<InputField>();
			incorrect = transform.Find("Incorrect").gameObject;
			inputField.onValueChanged.AddListener(OnValueChanged);
		}

		void Start()
		{
			// Runs once after Awake so the indicator matches any text set before the first edit.
			OnValueChanged(inputField.text);
		}

		void OnValueChanged(string value)
		{
			// The value argument is unused; IsValid rereads the field's text.
			incorrect.SetActive(IsValid() == false);
		}

		public bool IsValid()
		{
			// IsMatch is unanchored, so the pattern "\d" accepts "a1"; only a pattern wrapped in ^
			// and $ must match the whole text.
			return regex.IsMatch(inputField.text);
		}

		public string text
		{
			get
			{
				return inputField.text;
			}

			set
			{
				inputField.text = value;
			}
		}
	}
}
