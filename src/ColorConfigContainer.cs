/*
 * ScriptableObject asset holding the background and laser skin lists that ColorConfigProvider
 * picks from.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "ColorConfigContainer", menuName = "GameConfigs/ColorConfigContainer")]
public class ColorConfigContainer : ScriptableObject
{
	public List<BackgroundColorConfig> backgroundColorConfigs;
	public List<LaserColorConfig> laserColorConfigs;
}
