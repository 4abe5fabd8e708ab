/*
 * A button view type with no members of its own; all behaviour comes from ButtonView.
 */
using UnityEngine;

public class ApplicationQuitButton : ButtonView {
}
