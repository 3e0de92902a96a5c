/// <summary>
/// Rejects a level when the seed passed as parameter appears in the banned list.
/// </summary>
public class NotBannedSeedValidator : LevelValidator
{
    /// <summary>
    /// The list is empty, so every seed passes.
    /// </summary>
    private static int[] BANNED_SEEDS = new int[]
    {
        
    };

    public NotBannedSeedValidator() : base()
    {
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        for (int i = 0; i < BANNED_SEEDS.Length; i++)
        {
            // When no seed is passed, the parameter defaults to -1.
            if (parameter == BANNED_SEEDS[i])
            {
                return false;
            }
        }

        return true;
    }
}
