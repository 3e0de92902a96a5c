/*
 * Framework signal types with zero, one and two payload types.
 */
using strange.extensions.signal.impl;

namespace PrineRex.Strange
{
    public class TapSignal : Signal
    {
    }

    public class TapSignal<T> : Signal<T>
    {
    }

    public class TapSignal<T, U> : Signal<T, U>
    {
    }
}
