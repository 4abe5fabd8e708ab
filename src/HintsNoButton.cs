/*
 * Empty ButtonView subtype, used as the view type for HintsNoButtonMediator.
 */
using UnityEngine;

public class HintsNoButton : ButtonView {}
