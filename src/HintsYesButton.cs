/*
 * Empty ButtonView subtype, used as the view type for HintsYesButtonMediator.
 */
using UnityEngine;

public class HintsYesButton : ButtonView {}
