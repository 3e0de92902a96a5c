/*
 * Generates levels by trying consecutive seeds with one LevelGenerator owned by the singleton
 * instance. GenerateLevel initializes that generator with the parameters chosen by id, then starts
 * a coroutine that tries seeds and yields a frame after every generationsPerFrame attempts. The
 * first seed that produces a non-null level is reported through LevelGenerationComplete and
 * SeedFound. If none of the maxSeedPerLevel seeds succeeds, the coroutine throws.
 * GeneratePrebakedLevel instead generates one known seed synchronously.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using PrineRex.LevelBaker;

public class LevelGeneratorWrapper : AbstractLevelGeneratorWrapper
{
    private LevelGenerator levelGenerator;

    #region Level Generator Settings

    [SerializeField]
    private List<LevelGeneratorParameters> generatorParameters;

    #endregion

    /// <summary>
    /// The callback receives the generated level and the seed that produced it. It is null-checked
    /// before it is invoked.
    /// </summary>
    public static UnityAction<LevelModel, int> LevelGenerationComplete;

    private void Awake()
    {
        levelGenerator = new LevelGenerator();
    }

    private static LevelGeneratorWrapper Instance
    {
        get
        {
            return Singleton<AbstractLevelGeneratorWrapper>.Instance as LevelGeneratorWrapper;
        }
    }

    private LevelGeneratorParameters GetParameters(int id)
    {
        foreach (LevelGeneratorParameters item in generatorParameters)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        // An unknown id falls back to the first entry, and an empty list makes this index throw.
        return generatorParameters[0];
    }

    protected override void _GenerateSeed(int levelID, int parametersID)
    {
        GenerateLevel(levelID, parametersID);
    }

    public static LevelModel GeneratePrebakedLevel(int seed, int parametersID)
    {
        Instance.levelGenerator.Initialize(Instance.GetParameters(parametersID));
        return Instance.levelGenerator.Generate(seed);
    }

    public static void GenerateLevel(int levelNumber, int parametersID = 0)
    {
        // Initialized for the first seeds; the coroutine initializes again after each yield, since
        // another request may have re-initialized the shared generator in between.
        Instance.levelGenerator.Initialize(Instance.GetParameters(parametersID));

        Instance.StartCoroutine(Instance.GenerateCoroutine(levelNumber, Instance.GetParameters(parametersID)));
    }

    private IEnumerator GenerateCoroutine(int levelNumber, LevelGeneratorParameters parameters)
    {
        LevelModel generatedLevel = null;
        int generationCountInFrame = 0;
        for (int j = 0; j < parameters.maxSeedPerLevel; j++)
        {
            generationCountInFrame++;
            // Each level owns a block of maxSeedPerLevel seeds. With maxSeedPerLevel 100, level 3
            // tries seeds 300 to 399.
            generatedLevel = levelGenerator.Generate(levelNumber * parameters.maxSeedPerLevel + j);

            if (generatedLevel != null)
            {
                Debug.Log("Level number: " + levelNumber + " Iteration count: " + (j + 1) + " Seed: " + (levelNumber * parameters.maxSeedPerLevel + j));
                if (LevelGenerationComplete != null) LevelGenerationComplete(generatedLevel, levelNumber * parameters.maxSeedPerLevel + j);
                AbstractLevelGeneratorWrapper.SeedFound.Dispatch(parameters.id, levelNumber * parameters.maxSeedPerLevel + j, parameters.starCount);
                break;
            }

            // With generationsPerFrame 10, at most 10 Generate calls run before the coroutine
            // waits for the next frame.
            if (generationCountInFrame >= parameters.generationsPerFrame)
            {
                generationCountInFrame = 0;
                yield return 0;
                levelGenerator.Initialize(parameters);
            }
        }

        // This is reached only when every tried seed returned null, because a success breaks out
        // of the loop holding a non-null level.
        if (generatedLevel == null)
        {
            throw new System.Exception("Seed per level count exceeded!");
        }
    }
}
