// Stand-in for DOTween's Ease enum (numbered as DOTween numbers it, as assets store it) and its
// easing curves.
using System;

namespace DG.Tweening
{
    /// <summary>
    /// DOTween's enum also has INTERNAL_Zero and INTERNAL_Custom after InOutFlash; this stub leaves
    /// both out.
    /// </summary>
    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo,
        InCirc, OutCirc, InOutCirc, InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack,
        InBounce, OutBounce, InOutBounce, Flash, InFlash, OutFlash, InOutFlash
    }

    internal static class EaseCurves
    {
        // x in (0, 1); s is the overshoot (Back) or the number of flashes (Flash).
        internal static float Evaluate(Ease ease, float x, float s)
        {
            double v = x, h = Math.PI / 2;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return (float)(1 - Math.Cos(v * h));
                case Ease.OutSine: return (float)Math.Sin(v * h);
                case Ease.InOutSine: return (float)((1 - Math.Cos(v * Math.PI)) / 2);
                case Ease.InQuad: case Ease.InCubic: case Ease.InQuart: case Ease.InQuint:
                    return (float)Math.Pow(v, Power(ease));
                case Ease.Unset: case Ease.OutQuad: case Ease.OutCubic: case Ease.OutQuart: case Ease.OutQuint:
                    return (float)(1 - Math.Pow(1 - v, Power(ease)));
                case Ease.InOutQuad: case Ease.InOutCubic: case Ease.InOutQuart: case Ease.InOutQuint:
                    int n = Power(ease);
                    return (float)(v < 0.5 ? Math.Pow(2, n - 1) * Math.Pow(v, n) : 1 - Math.Pow(2 - 2 * v, n) / 2);
                case Ease.InExpo: return (float)Math.Pow(2, 10 * v - 10);
                case Ease.OutExpo: return (float)(1 - Math.Pow(2, -10 * v));
                case Ease.InOutExpo: return (float)(v < 0.5 ? Math.Pow(2, 20 * v - 10) / 2 : (2 - Math.Pow(2, 10 - 20 * v)) / 2);
                case Ease.InCirc: return (float)(1 - Math.Sqrt(1 - v * v));
                case Ease.OutCirc: return (float)Math.Sqrt(1 - (v - 1) * (v - 1));
                case Ease.InOutCirc:
                    return (float)(v < 0.5 ? (1 - Math.Sqrt(1 - 4 * v * v)) / 2 : (Math.Sqrt(1 - Math.Pow(2 - 2 * v, 2)) + 1) / 2);
                case Ease.InElastic: return 1 - OutElastic(1 - v);
                case Ease.OutElastic: return OutElastic(v);
                case Ease.InOutElastic: return v < 0.5 ? (1 - OutElastic(1 - 2 * v)) / 2 : (1 + OutElastic(2 * v - 1)) / 2;
                case Ease.InBack: return (float)(v * v * ((s + 1) * v - s));
                case Ease.OutBack: v -= 1; return (float)(1 + v * v * ((s + 1) * v + s));
                case Ease.InOutBack:
                    double k = s * 1.525, w = 2 * v;
                    if (w < 1) return (float)(w * w * ((k + 1) * w - k) / 2);
                    w -= 2; return (float)((w * w * ((k + 1) * w + k) + 2) / 2);
                case Ease.InBounce: return 1 - OutBounce(1 - v);
                case Ease.OutBounce: return OutBounce(v);
                case Ease.InOutBounce: return v < 0.5 ? (1 - OutBounce(1 - 2 * v)) / 2 : (1 + OutBounce(2 * v - 1)) / 2;
                default: // the flashes: an odd count of swings between start and end, so it ends at the end
                    int m = 2 * Math.Max(1, (int)Math.Round(s)) - 1;
                    double p = v * m, i = Math.Min(Math.Floor(p), m - 1), tri = i % 2 == 0 ? p - i : 1 - (p - i);
                    if (ease == Ease.InFlash) tri *= v;
                    else if (ease == Ease.OutFlash) tri += (1 - tri) * v;
                    return (float)tri;
            }
        }

        static int Power(Ease e) => e <= Ease.InOutQuad || e == Ease.Unset ? 2 : e <= Ease.InOutCubic ? 3 : e <= Ease.InOutQuart ? 4 : 5;

        static float OutElastic(double v) =>
            (float)(Math.Pow(2, -10 * v) * Math.Sin((v - 0.075) * 2 * Math.PI / 0.3) + 1);

        static float OutBounce(double v)
        {
            const double a = 7.5625, d = 2.75;
            if (v < 1 / d) return (float)(a * v * v);
            if (v < 2 / d) { v -= 1.5 / d; return (float)(a * v * v + 0.75); }
            if (v < 2.5 / d) { v -= 2.25 / d; return (float)(a * v * v + 0.9375); }
            v -= 2.625 / d; return (float)(a * v * v + 0.984375);
        }
    }
}
