namespace PrineRex.Utils.Math
{
    /// <summary>
    /// The four grid directions, clockwise from up; one step up the enum is a quarter turn clockwise.
    /// </summary>
    public enum DirectionTetra
    {
        N,
        E,
        S,
        W
    }
}
