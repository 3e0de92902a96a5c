/*
 * Loader window that fades in and out through its canvas group.
 */
using PrineRex.Windows;

namespace PrineRex.AsyncLoader
{
    public class AsyncLoaderWindow : Window
    {
        protected override IWindowAnimation GetAnimation()
        {
            return new FadeWindowAnimation(CanvasGroup);
        }
    }
}
