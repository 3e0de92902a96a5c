namespace PrineRex.Strange
{
    /// <summary>
    /// A part of the context: MapBindings registers its bindings, Initialize runs once every
    /// module has mapped.
    /// </summary>
    public interface IContextModule
    {
        void MapBindings();
        void Initialize();
    }
}
