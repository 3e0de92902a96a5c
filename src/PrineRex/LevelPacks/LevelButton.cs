/*
 * Shows one level in a pack's grid: a number label, normal, locked and active state objects, and a
 * star row, faded in through its CanvasGroup. LevelButtonFactory calls SetData with the pack,
 * level and star total. SetData fills the label and stars, then dispatches OnRefresh. The mediator
 * listening on OnRefresh then applies the unlocked, active and collected-star state through
 * SetUnlocked, SetActive and SetStars. The view keeps no model state beyond the two IDs.
 */
using DG.Tweening;
using PrineRex.Strange;
using PrineRex.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks
{
    [RequireComponent(
        typeof(CanvasGroup)
    )]
    public class LevelButton : TapButton
    {
        [SerializeField]
        private Text number;
        [SerializeField]
        private GameObject normalGO;
        [SerializeField]
        private GameObject lockGO;
        [SerializeField]
        private GameObject activeGO;
        [SerializeField]
        private LevelButtonStars stars;

        private int packID;
        private int levelID;

        /// <summary>
        /// Local y of the number label as placed in the scene. Awake captures it before anything
        /// moves the label, so SetData can later put the label back there for levels that have
        /// stars.
        /// </summary>
        private float startNumberPosition;

        public UnityEngine.Events.UnityAction OnRefresh;

        protected override void Awake()
        {
            startNumberPosition = number.transform.localPosition.y;
            // Buttons start fully transparent; AnimateShow fades them in.
            CanvasGroup.alpha = 0;

            base.Awake();
        }

        protected override void Start()
        {
            base.Start();

            // Logs every child transform's name with its index, and logs the Text contents of
            // children named Title, Text or text. It changes nothing on the button.
            Transform[] children = transform.GetComponentsInChildren<Transform>();

            for (int i = 0; i < children.Length; i++)
            {
                Debug.Log("等级按钮=" + children[i].name + "=i=" + i);

                if (children[i].name == "Title" || children[i].name == "Text" || children[i].name == "text")
                {
                    Debug.Log(children[i].GetComponent<Text>().text);
                }
            }
        }

        public void AnimateShow()
        {
            // Resetting to 0 first makes each call replay the full 0.2 second fade, even on a
            // button that is already visible.
            CanvasGroup.alpha = 0;
            DG.Tweening.DOTweenModuleUI.DOFade(CanvasGroup, 1, 0.2f);
        }

        public void SetData(int packID, int levelID, int totalStars)
        {
            this.packID = packID;
            this.levelID = levelID;

            stars.SetTotalStars(totalStars);

            // IDs are zero-based while the label is one-based, so levelID 4 shows "5".
            number.text = (levelID + 1).ToString();

            // A zero-duration tween moves the label at once. With no stars (totalStars <= 0) it
            // sits at local y 0; otherwise it goes back to the y captured in Awake.
            number.transform.DOLocalMoveY(totalStars <= 0 ? 0 : startNumberPosition, 0);

            // Listeners run after the IDs above are assigned, so they re-read the model for the
            // new level.
            OnRefresh.Dispatch();
        }

        public void SetUnlocked(bool unlocked)
        {
            // The normal and lock objects are set as opposites, so exactly one of them shows.
            normalGO.SetActive(unlocked);
            lockGO.SetActive(!unlocked);
        }

        public void SetActive(bool active)
        {
            activeGO.SetActive(active);
        }

        public void SetStars(int stars)
        {
            this.stars.SetCollectedStars(stars);
        }

        public int PackID
        {
            get { return packID; }
        }

        public int LevelID
        {
            get { return levelID; }
        }
    }
}
