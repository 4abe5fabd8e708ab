/*
 * Serializable set of colors and a background sprite, with a list of tile colors. It is stored in
 * a ColorConfigContainer asset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ColorConfig
{
	public Color foreground;
	public Color foregroundOn;
	public Color backgroundColor;
	public Sprite backgroundSprite;
	public List<Color> tileColors;
}
