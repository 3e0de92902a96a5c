/*
 * Serializable laser skin entry, matched by name against the second current-skin slot.
 */
using System;
using UnityEngine;

[Serializable]
public class LaserColorConfig
{
    public string name;
    public Color foregroundOnColor;
    public Color laserColor;
}
