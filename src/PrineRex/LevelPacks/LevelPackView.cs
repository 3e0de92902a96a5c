/*
 * Shows and hides one level-pack panel with DOTween animations, and fills it with level buttons
 * one per frame. Show and Hide share the sequence field, so each of them ends the other's running
 * animation. They also share endY: Show records it, and Hide moves back relative to it, so Hide
 * depends on an earlier Show. In Start, and again on every Update, children named "Title" that
 * still hold known pack keys get fixed display text.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;

namespace PrineRex.LevelPacks {
    [RequireComponent(typeof(CanvasGroup), typeof(LevelPackInfoView))]
    public class LevelPackView : PrineRex.Strange.TapView {

        [SerializeField] private Transform levelButtonsContainer;
        [SerializeField] private ScrollRect scrollRect;
        [SerializeField] private GameObject gift;

        private bool isShown = true;
        private bool isPackCompleted;
        private float endY;
        private readonly List<LevelButton> levelButtons = new List<LevelButton>();
        private Sequence sequence;

        /// <summary>
        /// The position the panel moves to: half the rect's height, in local space.
        /// </summary>
        private float startY {
            get { return RectTransform.rect.height / 2; }
        }

        public void Show(float posY, bool animate = true) {
            // A panel that is already visible is hidden at once first, which also deactivates it.
            if (isShown) {
                Hide(false);
            }
            // A hide still running ends at once, deactivating the panel, so it cannot end this show.
            if (sequence != null) sequence.Kill(true);
            gameObject.SetActive(true);

            GetComponent<CanvasGroup>().alpha = 0f;

            var position = (Vector2) RectTransform.position;
            // The offset is multiplied by the canvas scale factor, so it is 400 canvas units on
            // any screen.
            position.y = posY + RectTransform.GetParentCanvas().scaleFactor * 400;
            RectTransform.position = position;

            // The starting local y is recorded after the move, and Hide later returns to 100 units
            // below it.
            endY = RectTransform.localPosition.y;
            RectTransform.localScale = Vector3.one * 0.6f;

            var distance = Mathf.Abs(startY - endY);
            // The scale overshoot grows with distance: 1000 units gives 1.1 + 0.1 = 1.2.
            var duration = animate ? GetDuration(distance) : 0f;
            var showDuration = 0.5f * duration;

            sequence = DOTween.Sequence();
            sequence.Join(RectTransform
                          .DOLocalMoveY(startY, 0.8f * duration)
                          .SetEase(Ease.InOutQuart));
            sequence.Join(RectTransform
                          .DOScale(1.1f + distance * 0.0001f, showDuration)
                          .SetEase(Ease.OutCirc));
            // The settle to scale 1 begins just as the overshoot ends, so the scale animation
            // takes the full duration while the move takes 80% of it.
            sequence.Insert(showDuration, RectTransform
                            .DOScale(1f, showDuration)
                            .SetEase(Ease.OutBack));
            sequence.Insert(0, 
                            GetComponent<CanvasGroup>().DOFade(1, showDuration));

            isShown = true;
        }

        public bool Hide(bool animate = true) {
            // A return of false tells the caller that the panel was already hidden and nothing was
            // done.
            if (!isShown) return false ;

            var distance = Mathf.Abs(startY - endY);
            var duration = animate ? GetDuration(distance) : 0f;

            // Stops a show still running, so its tweens do not fight these.
            if (sequence != null) sequence.Kill();
            sequence = DOTween.Sequence();
            sequence.Join(RectTransform
                          .DOLocalMoveY(endY - 100, duration)
                          .SetEase(Ease.InOutQuart));
            sequence.Join(RectTransform
                          .DOScale(1.1f + distance * 0.0001f, 0.6f * duration));
            // The panel shrinks to 0.6 over the last 40% of the time and fades out over the last
            // 30%.
            sequence.Insert(0.6f * duration, RectTransform
                            .DOScale(0.6f, 0.4f * duration));
            sequence.Insert(0.7f * duration, GetComponent<CanvasGroup>().DOFade(0, 0.3f * duration));

            // An animated hide deactivates the panel only when its sequence ends, and a hide
            // without animation deactivates it at once.
            if (animate) sequence.OnComplete(OnHide);
            else OnHide();

            isShown = false;
            return true;
        }
        
        private static float GetDuration(float distance) {
            // The time grows slowly with distance: 1000 units gives 0.03 + 0.3 = 0.33 seconds.
            return distance * 0.00003f + 0.3f;
        }
        
        public void SetPackCompleted(bool packCompleted) {
            isPackCompleted = packCompleted;
        }

        /// <summary>
        /// New buttons are added to those already held, and any fill still running is restarted
        /// over the whole list.
        /// </summary>
        public void SetLevelButtons(LevelButton[] buttons) {
            levelButtons.AddRange(buttons);
            StopAllCoroutines();
            StartCoroutine(SetLevelButtonsCor());
        }

        /// <summary>
        /// The gift is hidden and scrolling is turned off until every button is placed. Then the
        /// gift is shown only for a pack that isn't completed, and it is moved after the buttons as
        /// the last child.
        /// </summary>
        private IEnumerator SetLevelButtonsCor() {
            gift.SetActive(false);
            scrollRect.enabled = false;

            foreach (var button in levelButtons) {
                button.transform.SetParent(levelButtonsContainer);
                button.transform.localScale = Vector3.one;
                button.AnimateShow();

                // Waits one frame, so the buttons appear one after another.
                yield return 0;
            }

            gift.SetActive(!isPackCompleted);
            gift.transform.SetSiblingIndex(int.MaxValue);

            scrollRect.enabled = true;
        }

        private void OnHide() {
            gameObject.SetActive(false);
        }

        public List<LevelButton> LevelButtons {
            get { return levelButtons; }
        }

        public LevelPackInfoView LevelPackInfo {
            get { return GetComponent<LevelPackInfoView>(); }
        }

        public RectTransform RectTransform {
            get { return GetComponent<RectTransform>(); }
        }

        /// <summary>
        /// Walks this object and all its descendants, logging each name. "Title" objects get the
        /// same key replacement that Update repeats, and the text of "Text"/"text" objects is
        /// logged.
        /// </summary>
        protected override void Start() {
            base.Start();
            var kids = this.transform.GetComponentsInChildren<Transform>();
            for(int i = 0; i < kids.Length; i++){
                
            Debug.Log("等级小包窗口=" + kids[i].name +"=i="+i);
            
            if(kids[i].name == "Title"){
                Debug.Log(kids[i].GetComponent<Text>().text);

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_WELCOME"){
                    kids[i].GetComponent<Text>().text = "欢迎";
                }

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_BEGINNER"){
                    kids[i].GetComponent<Text>().text = "初学者";
                }
                
                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_INTERMEDIATE"){
                    kids[i].GetComponent<Text>().text = "中级";
                }

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_ADVANCED"){
                    kids[i].GetComponent<Text>().text = "高级";
                }

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_EXPERT"){
                    kids[i].GetComponent<Text>().text = "专家";
                }
            }

            if(kids[i].name =="Text"){
                Debug.Log(kids[i].GetComponent<Text>().text);
            }

            if(kids[i].name =="text"){
                Debug.Log(kids[i].GetComponent<Text>().text);
            }   

        }
        }

    /// <summary>
    /// Runs the title key replacement every frame, so a title set back to one of these keys is
    /// replaced again.
    /// </summary>
    protected void Update(){
        var kids = this.transform.GetComponentsInChildren<Transform>();
            for(int i = 0; i < kids.Length; i++){
                
            Debug.Log("等级小包窗口=" + kids[i].name +"=i="+i);
            
            if(kids[i].name == "Title"){

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_WELCOME"){
                    kids[i].GetComponent<Text>().text = "欢迎";
                }

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_BEGINNER"){
                    kids[i].GetComponent<Text>().text = "初学者";
                }
                
                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_INTERMEDIATE"){
                    kids[i].GetComponent<Text>().text = "中级";
                }

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_ADVANCED"){
                    kids[i].GetComponent<Text>().text = "高级";
                }

                if(kids[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_EXPERT"){
                    kids[i].GetComponent<Text>().text = "专家";
                }
            }
                } 
        }
    }
}
