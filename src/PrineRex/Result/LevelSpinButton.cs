/*
 * Spin button view on the result screen. SetData records whether the spin is free and shows the ad
 * icon only when it is not. Interactable drives a CanvasGroup's alpha and interactable flag
 * together. Start walks the button's active Transforms, turns Panel_Coins and GameCenterButton on
 * and Image_PlusCoins off, then sets the label on the fourth Transform in the list.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Result
{
    public class LevelSpinButton : TapButton
    {
        [SerializeField]
        GameObject adIcon;

        bool isSpinFree;

        public void SetData(bool isSpinFree)
        {
            this.isSpinFree = isSpinFree;
            adIcon.SetActive(!isSpinFree);
        }

        public override bool Interactable
        {
            // With no CanvasGroup, the button always reports itself interactable, and the setter
            // does nothing.
            get { return CanvasGroup == null || CanvasGroup.interactable; }
            set
            {
                if(CanvasGroup != null)
                {
                    // Setting false hides the button entirely with alpha 0, rather than dimming
                    // it.
                    CanvasGroup.alpha = value? 1f : 0f;
                    CanvasGroup.interactable = value;
                }
            }
        }

        public bool IsSpinFree
        {
            get { return isSpinFree; }
        }
        protected override void Start()
        {
            base.Start();
            Transform[] allChildren = transform.GetComponentsInChildren<Transform>();
            for (var i = 0; i < allChildren.Length; i++)
            {
                Debug.Log("免费转盘按钮=" + allChildren[i].name + "=i=" + i);
                if (allChildren[i].name == "Panel_Coins"||allChildren[i].name=="GameCenterButton")
                {
                    allChildren[i].gameObject.SetActive(true);
                }
                if (allChildren[i].name == "Image_PlusCoins")
                {
                    allChildren[i].gameObject.SetActive(false);
                }
            }
            // Index 3 is the fourth entry, with the button's own Transform as entry 0. At least
            // four active Transforms are needed, with a Text component on that entry.
            allChildren[3].GetComponent<UnityEngine.UI.Text>().text = "免费转盘";
        }
    }
}
