using System;
using strange.extensions.context.impl;

namespace PrineRex.Strange
{
    /// <summary>
    /// Scene component that builds its context on Awake and launches it on Start, so the
    /// initializer runs after every scene object has woken.
    /// </summary>
    public class TapContextView<TContext> : ContextView where TContext : strange.extensions.context.impl.Context
    {
        protected virtual void Awake()
        {
            context = (TContext)Activator.CreateInstance(typeof(TContext), new object[] { this });
            context.Start();
        }

        protected virtual void Start()
        {
            context.Launch();
        }
    }
}
