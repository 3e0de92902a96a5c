/*
 * Hosts the skin category views in a scrolling list and moves its scroll position, either at once
 * or with a tween. Categories are reparented into the container, and the list is then dropped to
 * its bottom on a deferred call. The mediator later calls SetScrollPosition to animate it. On
 * start the view also logs each child's name with its index, and the text of the Text components
 * on children named Title, Text or text.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Audio;
using PrineRex.Config;
using PrineRex.Ads;
using PrineRex.Economy;
using PrineRex.Skins;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

namespace PrineRex.Skins
{
    public class SkinsShopView : TapView
    {
        [SerializeField]
        private Transform container;
        [SerializeField]
        private ScrollRect scrollRect;

        public void SetCategories(IEnumerable<SkinsCategoryView> views)
        {
            foreach (SkinsCategoryView view in views)
            {
                // SetParent keeps the world position by default, which can change local scale, so
                // the scale is reset to one straight after.
                view.transform.SetParent(container);
                view.transform.localScale = Vector3.one;
            }
            // Invoke with a zero delay runs ScrollToBottom on a later update instead of during
            // this call.
            Invoke("ScrollToBottom", 0);



        }

        private void ScrollToBottom()
        {
            SetScrollPosition(0, false);
        }

        public void SetScrollPosition(float normalizedPosition, bool animate = true)
        {
            normalizedPosition = Mathf.Clamp01(normalizedPosition);
            float diff = Mathf.Abs(Mathf.Clamp01(scrollRect.normalizedPosition.y) - normalizedPosition);
            // Duration grows with distance: a diff of 1 gives 0.7 s and a diff of 0.25 gives 0.4
            // s. Distance is measured on y only, but both axes are set.
            float duration = diff * 0.4f + 0.3f;
            // Moves of 0.01 or less, or calls with animate false, jump straight to the target.
            // DOKill stops any tween still running on the scroll rect so two tweens don't compete.
            if (animate && diff > 0.01f)
            {
                scrollRect.DOKill();
                scrollRect.DONormalizedPos(normalizedPosition * Vector2.one, duration).SetEase(Ease.OutBack);
            }
            else
            {
                scrollRect.normalizedPosition = normalizedPosition * Vector2.one;
            }
        }

        protected override void Start()
        {
            base.Start();


            Transform[] transformList = this.transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < transformList.Length; i++)
            {
                Debug.Log("皮肤商店窗口=" + transformList[i].name + "=i=" + i);


                if (transformList[i].name == "Title")
                {
                    Debug.Log(transformList[i].GetComponent<Text>().text);
                }
                if (transformList[i].name == "Text")
                {
                    Debug.Log(transformList[i].GetComponent<Text>().text);
                }
                if (transformList[i].name == "text")
                {
                    Debug.Log(transformList[i].GetComponent<Text>().text);
                }

            }


            // Index 4 is the fifth transform in depth-first order; index 0 is this view itself.
            Transform[] innerTransformList = transformList[4].GetComponentsInChildren<Transform>();
            for (int i = 0; i < innerTransformList.Length; i++)
            {
                Debug.Log("皮肤商店子对象=" + innerTransformList[i].name + "=i=" + i);

                if (innerTransformList[i].name == "Title")
                {
                    Debug.Log(innerTransformList[i].GetComponent<Text>().text);
                }
                if (innerTransformList[i].name == "Text")
                {
                    Debug.Log(innerTransformList[i].GetComponent<Text>().text);
                }
                if (innerTransformList[i].name == "text")
                {
                    Debug.Log(innerTransformList[i].GetComponent<Text>().text);
                }

            }
        }
    }
}
