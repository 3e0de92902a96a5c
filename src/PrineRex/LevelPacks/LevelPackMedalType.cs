namespace PrineRex.LevelPacks
{
    /// <summary>
    /// The medal of a completed pack: Gold with all stars, otherwise the lesser medal, which the
    /// reward window calls Bronze and the pack list Silver (one medal, one sprite).
    /// </summary>
    public enum LevelPackMedalType
    {
        None,
        Silver,
        Gold,
        Bronze = Silver
    }
}
