namespace PrineRex.Strange
{
    /// <summary>
    /// Built and injected by the context once it is set up; starts the app.
    /// </summary>
    public interface IContextInitializer
    {
        void InitializeContext();
    }
}
