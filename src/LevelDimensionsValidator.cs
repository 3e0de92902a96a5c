/*
 * Rejects a level based on the size of its real content, which is the first element of the pair
 * FindRealContentSizeAndShift returns.
 */
using PrineRex.Utils.Math;
using PrineRex.Utils.Structures;

public class LevelDimensionsValidator : LevelValidator
{
    public LevelDimensionsValidator() : base()
    {

    }

    public override bool Validate(LevelModel levelModel, int parameter = -1)
    {
        Tuple<Point2D, Point2D> realSizeDatas = levelModel.FindRealContentSizeAndShift();
        Point2D realSize = realSizeDatas.first;
        // Both sides read the same size point, so a level fails only when its x extent exceeds its
        // y extent.
        if (realSize.x >realSizeDatas.first.y)
        {
            return false;
        }
        return true;
    }
}
