namespace PrineRex.Utils.Extensions
{
    /// <summary>
    /// A copy that shares no mutable state with the original.
    /// </summary>
    public interface IDeepCloneable<T>
    {
        T DeepClone();
    }
}
