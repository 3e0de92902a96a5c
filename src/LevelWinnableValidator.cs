/*
 * Checks a level by building a gameplay model from a clone of it and testing the victory
 * conditions.
 */
using UnityEngine;

public class LevelWinnableValidator : LevelValidator
{
    private GameplayModel gameplayModel;

    public LevelWinnableValidator() : base()
    {
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        gameplayModel = new GameplayModel(levelModel.DeepClone());
        gameplayModel.Initialize();
        // Victory is checked right after Initialize, with no moves played. A failure is logged as
        // an error and rejects the level.
        if (!gameplayModel.CheckVictoryConditions())
        {
            Debug.LogError("MAP NOT WINNABLE!");
            return false;
        }
        return true;
    }
}
