using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// class ColorConfigContainer saves list of colorConfig
/// </summary>
[CreateAssetMenu(fileName = "ColorConfigContainer", menuName = "TeldaLix/ColorConfigContainer")]
public class ColorConfigContainer : ScriptableObject
{
	public List<ColorConfig> colorConfigs;
	public ColorConfig specialColorConfig;
}
