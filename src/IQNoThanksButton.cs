/*
 * Button view type with no members of its own, paired with IQNoThanksMediator.
 */
using UnityEngine;

public class IQNoThanksButton : ButtonView {
    
}
