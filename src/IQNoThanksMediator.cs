/*
 * Mediator for IQNoThanksButton that overrides nothing, so ButtonMediator's default click handling
 * applies.
 */
using UnityEngine;

public class IQNoThanksMediator : ButtonMediator<IQNoThanksButton> {
    
}
