/*
 * A button that opens the daily spin: it shows a countdown while the spin is on cooldown and its
 * label when ready, and swaps its background to the disabled colour while not interactable. Its
 * mediator drives SetTime and Interactable every frame.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class DailyShopItemButton : TapButton
    {
        [SerializeField]
        private Text timeCounter = null;

        [SerializeField]
        private GameObject buttonText = null;

        [Space]
        [SerializeField]
        private Graphic background = null;

        [SerializeField]
        private Color disabledColor = Color.black;

        /// <summary>
        /// Null until the first Interactable set; after that it holds the background's original
        /// colour.
        /// </summary>
        private Color? baseBackgroundColor;

        /// <summary>
        /// Zero or negative time shows the button text and hides the countdown; any positive time
        /// does the reverse, e.g. 90 seconds shows the parsed countdown.
        /// </summary>
        public void SetTime(float timeRemaining)
        {
            timeCounter.text = RemainingTimeParser.Parse(timeRemaining);

            buttonText.SetActive(timeRemaining <= 0);
            timeCounter.gameObject.SetActive(timeRemaining > 0);
        }

        public override bool Interactable
        {
            get
            {
                // With no CanvasGroup the button counts as interactable whatever was set.
                return CanvasGroup == null ? true : CanvasGroup.interactable;
            }
            set
            {
                if (CanvasGroup != null)
                {
                    CanvasGroup.interactable = value;
                }

                // The background's starting colour is kept on first use and restored when enabled
                // again.
                if (baseBackgroundColor == null)
                {
                    baseBackgroundColor = background.color;
                }

                background.color = value ? baseBackgroundColor.Value : disabledColor;
            }
        }


        protected override void Start()
        {
            base.Start();
            // Includes the button's own transform; by default inactive children are not returned.
            Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();

            for (int i = 0; i < transforms.Length; i++)
            {
                // Logs every child's name and index.
                Debug.Log("金币子按钮=" + transforms[i].name + "=i=" + i);
                // Children named dailySpinText and free get fixed replacement text; each must
                // carry a Text component, or the assignment throws.
                if (transforms[i].name == "dailySpinText")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);
                    transforms[i].GetComponent<Text>().text = "日常转盘";
                }

                if (transforms[i].name == "free")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);
                    transforms[i].GetComponent<Text>().text = "免费";
                }

                if (transforms[i].name == "text")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);

                }
            }
        }
    }
}
