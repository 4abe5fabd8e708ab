/*
 * Grays out a button's label while the button is not interactable. It polls Button.interactable
 * each frame and sets the first child Text to its starting color or to DisabledColor.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
	[RequireComponent(typeof(Button))]
	public class ButtonHelper : MonoBehaviour 
	{
		Button button;
		Text text;
		private Color initialColor;
		public Color DisabledColor = new Color(0.462f, 0.482f, 0.494f);
		/// <summary>
		/// Starts true, so a button that begins non-interactable turns gray on the first Update and
		/// one that begins interactable keeps its color.
		/// </summary>
		bool lastInteractable = true;

		// Use this for initialization
		void Start () 
		{
			button = GetComponent<Button>();
			text = transform.GetComponentInChildren<Text>();
			initialColor = text.color;
		}
		
		// Update is called once per frame
		void Update () 
		{
			if (lastInteractable != button.interactable)
			{
				lastInteractable = button.interactable;
				text.color = lastInteractable ? initialColor : DisabledColor;
			}
		}
	}
}
