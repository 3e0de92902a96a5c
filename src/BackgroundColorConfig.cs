/*
 * Serializable background skin entry, matched by name against the first current-skin slot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BackgroundColorConfig
{
	public string name;
	public Color foregroundOffColor;
	public Color CTAColor;
	public Sprite backgroundSprite;
	public List<ParticleSystem> particles;
}
