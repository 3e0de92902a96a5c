/// <summary>
/// Passes a level only when the number of DoubleCorner tiles in its full grid reaches the minimum
/// given at construction.
/// </summary>
public class DoubleCornerValidator : LevelValidator
{
    private int minDoubleCorner;

    public DoubleCornerValidator(int minDoubleCorner) : base()
    {
        this.minDoubleCorner = minDoubleCorner;
    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        int doubleCornerCount = 0;

        for (int i = 0; i < levelModel.size.x; i++)
        {
            for (int j = 0; j < levelModel.size.y; j++)
            {
                TileModel tile = levelModel.GetTile(i, j);
                if (tile != null && tile.tileType == TileType.DoubleCorner)
                {
                    doubleCornerCount++;
                }
            }
        }

        // The comparison is inclusive, so a minimum of 2 accepts two or more double corners; null
        // tiles are skipped and not counted.
        return doubleCornerCount >= minDoubleCorner;
    }
}
