namespace PrineRex.Skins
{
    /// <summary>
    /// SkinsConfig category indices: 0 holds the backgrounds, 1 the other skins (lasers), where the
    /// single skin of the old save goes.
    /// </summary>
    public enum SkinCategories
    {
        Background,
        Other
    }
}
