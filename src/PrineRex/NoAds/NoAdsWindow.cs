/*
 * After the base Start, walks every Transform under the window and deactivates those named
 * FacebookBtn, TwitterBtn or NoAdsButton, logging each name and index. GetComponentsInChildren
 * without includeInactive also returns the window's own Transform and only active children.
 */
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;
using PrineRex.Utils.Tools;

namespace PrineRex.NoAds
{
    
    public class NoAdsWindow : Window
    {
        protected override void Start()
        {
            base.Start();
            Transform[] allChildren = transform.GetComponentsInChildren<Transform>();
            for (var i = 0; i < allChildren.Length; i++)
            {
                Debug.Log("没有广告窗口=" + allChildren[i].name + "=i=" + i);
                if (allChildren[i].name == "FacebookBtn"||allChildren[i].name == "TwitterBtn")
                {
                    allChildren[i].gameObject.SetActive(false);
                }

                if (allChildren[i].name == "NoAdsButton")
                {
                    allChildren[i].gameObject.SetActive(false);
                }
            }
        }
    }


}
