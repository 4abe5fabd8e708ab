/*
 * Builds popup menu rows: AddItem clones ItemPrefab as a child, writes the label into its first
 * child Text and adds the action to its first child Button's click listeners.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UTNotifications
{
	public class Popup : MonoBehaviour 
	{
		public GameObject ItemPrefab;

		public void AddItem(string label, UnityEngine.Events.UnityAction action)
		{
			GameObject item = Instantiate(ItemPrefab, transform, false);
			Text text = item.GetComponentInChildren<Text>();
			text.text = label;

			Button button = item.GetComponentInChildren<Button>();
			button.onClick.AddListener(action);
		}
	}
}
