/*
 * Applies colors from one shared UIColorConfig palette to UI components. UIColor finds and caches
 * the palette, and each subclass's Apply copies the colors it needs onto its component.
 * GraphicColor picks one palette color by ColorType and sets it on the Graphic.
 */
using PrineRex.Config;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;
using Resources = UnityEngine.Resources;

namespace PrineRex.UI
{
    public class UIModule : ContextModule
    {
    }

    public enum ColorType
    {
        Normal, Accent, CTA, CTA2,
    }

    public class GraphicColor : UIColor
    {
        public ColorType colorType;

        public override void Apply()
        {
            // The currency color has no ColorType, so only the four palette colors listed here can
            // be chosen.
            switch (colorType)
            {
                case ColorType.Normal:
                    Apply(Colors.normalColor);
                    break;
                case ColorType.Accent:
                    Apply(Colors.accentColor);
                    break;
                case ColorType.CTA:
                    Apply(Colors.cta1Color);
                    break;
                case ColorType.CTA2:
                    Apply(Colors.cta2Color);
                    break;
            }
        }

        private void Apply(Color color)
        {
            GetComponent<Graphic>().color = color;
        }
    }

    public abstract class UIColor : TapView
    {
        private UIColorConfig uiColorConfig;

        protected UIColorConfig Colors
        {
            get
            {
                if (uiColorConfig == null)
                {
                    // Takes the first UIColorConfig found under any Resources folder; if there is
                    // none, indexing the empty array throws.
                    uiColorConfig = Resources.LoadAll<UIColorConfig>(string.Empty)[0];
                }
                return uiColorConfig;
            }
        }

        [PostConstruct]
        public abstract void Apply();
    }
}
