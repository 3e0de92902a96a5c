/// <summary>
/// Accepts only levels whose star tile count equals the configured count.
/// </summary>
public class StarNumberValidator : LevelValidator
{
    private int starCount;

    public StarNumberValidator(int starCount) : base()
    {
        this.starCount = starCount;
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        // The match must be exact, so a configured count of 3 rejects both 2 and 4 stars.
        return levelModel.starTiles.Count == starCount;
    }
}
