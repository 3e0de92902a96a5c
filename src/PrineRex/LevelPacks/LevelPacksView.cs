/*
 * Holds the scrolling list of level-pack buttons and scrolls it to a normalized position. The
 * scroll is animated for noticeable distances and set directly for tiny ones.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PrineRex.LevelPacks {
    [RequireComponent(typeof(ScrollRect))]
    public class LevelPacksView : PrineRex.Strange.TapView {
        [SerializeField] private Transform container;

        /// <summary>
        /// Each button goes to index 0, so the buttons end up in reverse order: A, B, C becomes C,
        /// B, A.
        /// </summary>
        public void SetButtons(IEnumerable<LevelPackButton> buttons) {
            foreach (var button in buttons) {
                button.transform.SetParent(container);
                button.transform.localScale = Vector3.one;
                button.transform.SetSiblingIndex(0);
            }
            GetComponent<ScrollRect>().enabled = true;
        }

        public void SetScrollPosition(float normalizedPosition) {
            normalizedPosition = Mathf.Clamp01(normalizedPosition);

            // Duration is 0.3 s plus 0.4 s per full scroll length, so going from 0 to 1 takes 0.7
            // s.
            var distance = Mathf.Abs(Mathf.Clamp01(ScrollRect.normalizedPosition.y) - normalizedPosition);
            var duration = distance * 0.4f + 0.3f;

            // A move of 0.01 or less is set directly. A larger move first stops any running scroll
            // tween, then eases to the target on both axes.
            if (distance > 0.01f) {
                ScrollRect.DOKill();
                ScrollRect.DONormalizedPos(normalizedPosition * Vector2.one, duration).SetEase(Ease.OutBack);
            }
            else {
                ScrollRect.normalizedPosition = normalizedPosition * Vector2.one;
            }
        }

        private ScrollRect ScrollRect {
            get { return GetComponent<ScrollRect>(); }
        }

        /// <summary>
        /// Logs the name of every descendant, and the text of those named "Title", "Text" or
        /// "text".
        /// </summary>
        protected override void Start() {
            base.Start();
            var kids = this.transform.GetComponentsInChildren<Transform>();
            for(int i = 0; i < kids.Length; i++){
                
            Debug.Log("等级包窗口=" + kids[i].name +"=i="+i);
            
            if(kids[i].name == "Title"){
                Debug.Log(kids[i].GetComponent<Text>().text);
            }

            if(kids[i].name =="Text"){
                Debug.Log(kids[i].GetComponent<Text>().text);
            }

            if(kids[i].name =="text"){
                Debug.Log(kids[i].GetComponent<Text>().text);
            }   

        }
        }
    }
}
