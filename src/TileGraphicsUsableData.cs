/*
 * A plain per-tile bundle that GetTileGraphicsWithRotation fills and tile views read when they
 * initialize.
 */
using System.Collections.Generic;
using UnityEngine;

public class TileGraphicsUsableData
{
    public Sprite mainSprite;
    public Sprite additionalSprite;
    public Sprite glowSprite;
    public Sprite linkSprite;
    public Sprite hintSprite;
    public int parameter;
    public int rotation;
    public bool rotatable;
    public List<ConnectionAnimationDistance> connectionDistances;
}
