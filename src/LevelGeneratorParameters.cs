/*
 * Holds the tuning values for LevelGenerator as an asset created from the editor menu: size
 * limits, path length, star and source counts, and per tile type a priority, a drop and a cap.
 * Several groups share one pattern, where a base probability falls by a drop after each extra
 * trial.
 */
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "LevelGeneratorParameters", menuName = "GameConfigs/MapGeneratorParameters")]
public class LevelGeneratorParameters : ScriptableObject
{
    // Level size
    public byte id;

    /// <summary>
    /// X is drawn from minXSize to maxXSize inclusive, and Y from X to maxYSize.
    /// </summary>
    public int minXSize;
    public int maxXSize;
    public int maxYSize;

    // Paths
    public int generationsPerFrame = 1;
    /// <summary>
    /// Paths stop once their depth reaches this value.
    /// </summary>
    public int maxPathLength;

    // Stars
    public int starCount;

    // Sources
    public bool minSourcesValidator;
    public int minSourceCount;
    public int maxSourceCount;                      // At least 1

    public int additionalSourceDirectionMaxCount;
    public float additionalSourceDirectionProbability;
    public float additionalSourceDirectionProbabilityDrop;

    // Destination
    public float destinationPriority;
    public float destinationProbabilityDrop;

    // Corner
    public float cornerPriority;
    public float cornerProbabilityDrop;

    public int maxCornerCount;

    // Double Corner
    public float doubleCornerPriority;
    public float doubleCornerProbabilityDrop;

    /// <summary>
    /// minDoubleCorner goes to DoubleCornerValidator, and maxDoubleCorner is passed to the
    /// randomizer.
    /// </summary>
    public int minDoubleCorner;
    public int maxDoubleCorner;

    // Divider 3
    public float divider3Priority;
    public float divider3ProbabilityDrop;

    public int maxDivider3;

    // Divider 4
    public float divider4Priority;
    public float divider4ProbabilityDrop;

    public int maxDivider4;

    // Tunnel
    public float tunnelPriority;
    public float tunnelProbabilityDrop;

    public int maxTunnel;

    // Block
    public float blockPriority;
    public float blockProbabilityDrop;

    public int maxBlock;

    // Teleport
    public float teleportPriority;

    // Link
    public float linkedProbability;
    /// <summary>
    /// Extra links are added on top of a base of two.
    /// </summary>
    public int additionalLinkedMaxCount;
    public float additionalLinkedProbability;
    public float additionalLinkedProbabilityDrop;

    //Seeds
    public int maxSeedPerLevel;
}
