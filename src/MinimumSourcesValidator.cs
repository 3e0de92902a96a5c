/// <summary>
/// Accepts levels that have at least the configured number of source tiles.
/// </summary>
public class MinimumSourcesValidator : LevelValidator
{
    private readonly int minimumSources;

    public MinimumSourcesValidator(int minimumSources) : base()
    {
        this.minimumSources = minimumSources;
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        // The check is inclusive, so a minimum of 2 passes with 2 or more sources.
        return levelModel.sourceTiles.Count >= minimumSources;
    }
}
