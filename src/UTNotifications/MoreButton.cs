/*
 * Toggles a popup menu. The first click instantiates PopupPrefab under the nearest parent Canvas
 * and adds one row per MenuItems entry through Popup.AddItem. The next click destroys the popup.
 * FindInstance lets other code reach the button to set MenuItems.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace UTNotifications
{
	[RequireComponent(typeof(Button))]
	public class MoreButton : MonoBehaviour 
	{
		public struct PopupMenuItem
		{
			public readonly string label;
			public readonly UnityAction action;

			public PopupMenuItem(string label, UnityAction action)
			{
				this.label = label;
				this.action = action;
			}
		}

		public GameObject PopupPrefab;
		/// <summary>
		/// Read each time the popup opens, in array order, so changes show on the next open.
		/// </summary>
		public PopupMenuItem[] MenuItems;
		/// <summary>
		/// The open popup, or null while the menu is closed.
		/// </summary>
		GameObject popup;

		public static MoreButton FindInstance()
		{
			return FindObjectOfType<MoreButton>();
		}

		void Start () 
		{
			Button button = GetComponent<Button>();
			button.onClick.AddListener(OnClick);
		}

		void OnClick()
		{
			if (popup != null)
			{
				Destroy(popup);
				popup = null;
			}
			else
			{
				Transform popupParent = GetComponentInParent<Canvas>().transform;
				popup = Instantiate(PopupPrefab, popupParent, false);
				Popup itemCreator = popup.GetComponent<Popup>();
				foreach( PopupMenuItem item in MenuItems )
				{
					itemCreator.AddItem(item.label, item.action);
				}
			}
		}
	}
}
