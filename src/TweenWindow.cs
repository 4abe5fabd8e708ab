/*
 * Window that supplies a tween animation built from its transform and its required CanvasGroup.
 */
using UnityEngine;

using BI.Windows;

[RequireComponent(typeof(CanvasGroup))]
public class TweenWindow : Window
{
	/// <summary>
	/// Builds a new animation object on each call rather than reusing one.
	/// </summary>
	protected override IWindowAnimation GetAnimation()
	{
		return new WindowTweenAnimation(transform, GetComponent<CanvasGroup>());
	}
}
