/*
 * In Start, walks all active Transforms under the rater window and logs each name with its index.
 * It deactivates those named FacebookBtn, TwitterBtn or NoAdsButton, so these buttons never show
 * in this window.
 */
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;
using PrineRex.Utils.Tools;

namespace PrineRex.Rater
{
    
    public class RaterWindow : Window
    {
        protected override void Start()
        {
            Transform[] allChildren = transform.GetComponentsInChildren<Transform>();
            for (var i = 0; i < allChildren.Length; i++)
            {
                Debug.Log("评价窗口=" + allChildren[i].name + "=i=" + i);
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
