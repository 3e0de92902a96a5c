/*
 * Window that, on Start, walks its child transforms, logs each name with its index, and
 * deactivates those named FacebookBtn, TwitterBtn or NoAdsButton.
 */
using PrineRex.Windows;
using UnityEngine;

namespace PrineRex.CrossPromo
{
    public class CrossPromoWindow:Window
    {
        protected override void Start()
        {
            // The default overload includes the window's own transform but skips children that are
            // already inactive.
            Transform[] tTransform = GetComponentsInChildren<Transform>();

            for (int i = 0; i < tTransform.Length; i++)
            {
                Debug.Log("促销窗口=" + tTransform[i].name + "=i=" + i);

                if (tTransform[i].name == "FacebookBtn" || tTransform[i].name == "TwitterBtn")
                {
                    tTransform[i].gameObject.SetActive(false);
                }

                if (tTransform[i].name == "NoAdsButton")
                {
                    tTransform[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
