/*
 * Tween-animated window whose Initialize replaces its description text; call it before showing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoWindow : TweenWindow
{
    [SerializeField]
    private Text description;

    public void Initialize(string descriptionText)
    {
        description.text = descriptionText;
    }
}
