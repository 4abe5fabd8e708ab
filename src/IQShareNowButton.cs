/*
 * Button view whose OnShareCompleted hides its window; IQShareNowMediator calls it after sharing.
 */
using UnityEngine;
using BI.Windows;

public class IQShareNowButton : ButtonView {
    [SerializeField]
    private Window window;
#pragma warning disable 649, 414
    

    public void OnShareCompleted() {
        window.Hide();
    }
}
