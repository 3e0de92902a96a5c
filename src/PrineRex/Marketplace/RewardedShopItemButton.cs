/*
 * The rewarded-video shop button: it shows the coin reward, then either a countdown while the
 * reward cools down or the icon when it is ready, and swaps both background and icon to the
 * disabled colour when not interactable. Its mediator sets the amount, feeds the time every frame
 * and handles the tap; on start the button only logs its children.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class RewardedShopItemButton : TapButton
    {
        [SerializeField]
        private Text currencyAmount = null;

        [SerializeField]
        private Text timeCounter = null;

        [SerializeField]
        private Graphic buttonIcon = null;

        /// <summary>
        /// Set in the inspector; when false the mediator always passes zero time, so the icon stays
        /// visible and the countdown hidden.
        /// </summary>
        public bool isTimeLimited;

        [SerializeField]
        private Graphic background = null;

        [SerializeField]
        private Color disabledColor = Color.black;

        /// <summary>
        /// Black marks the icon colour as not yet captured; the first set that finds it black
        /// stores the icon's current colour.
        /// </summary>
        private Color baseIconColor = Color.black;

        private Color? baseBackgroundColor;

        public void SetData(int amount)
        {
            currencyAmount.text = "x" + amount;
        }

        /// <summary>
        /// Zero or less shows the icon and hides the countdown; positive time does the reverse.
        /// </summary>
        public void SetTime(float timeRemaining)
        {
            timeCounter.text = RemainingTimeParser.Parse(timeRemaining);

            buttonIcon.gameObject.SetActive(timeRemaining <= 0);
            timeCounter.gameObject.SetActive(timeRemaining > 0);
        }


        public override bool Interactable
        {
            get
            {
                // Without a CanvasGroup the getter reports true whatever was set.
                return CanvasGroup == null ? true : CanvasGroup.interactable;
            }
            set
            {
                if (CanvasGroup != null)
                {
                    CanvasGroup.interactable = value;
                }

                if (baseBackgroundColor == null)
                {
                    baseBackgroundColor = background.color;
                }

                background.color = value ? baseBackgroundColor.Value : disabledColor;

                if (baseIconColor == Color.black)
                {
                    baseIconColor = buttonIcon.color;
                }

                // The icon follows the state both ways, as the background does.
                buttonIcon.color = value ? baseIconColor : disabledColor;
            }
        }

        protected override void Start()
        {
            base.Start();
            // Logs every child's name and the text of children named Title, Text or text; no text
            // is changed here.
            Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();

            for (int i = 0; i < transforms.Length; i++)
            {
                Debug.Log("金币子按钮=2=" + transforms[i].name + "=i=" + i);
                if (transforms[i].name == "Title")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);
                }

                if (transforms[i].name == "Text")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);
                }

                if (transforms[i].name == "text")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);

                }
            }
        }
    }
}
