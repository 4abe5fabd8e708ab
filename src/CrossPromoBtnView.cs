/*
 * Button view that carries one remote cross-promotion data record in a public field.
 */
using BI.Backend;
using UnityEngine;

public class CrossPromoBtnView : ButtonView {
    public RemoteSingleCrossPromoData data;
}
