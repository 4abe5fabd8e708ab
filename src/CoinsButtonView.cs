/*
 * Coins button view whose inspector-set option tells its mediator which power-up action a click
 * runs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CoinsButtonView : ButtonView {

    public enum PowerUpOptions {
        ShowSummation,
        Eliminate,
        SlowDown,
        Normal
    };

    public PowerUpOptions selectedPowerUpOption;
}
