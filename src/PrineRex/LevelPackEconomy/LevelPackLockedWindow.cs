/*
 * Shows the window for a level pack that is still locked. SetData fills the title, background
 * colour, both unlock buttons and the explanatory texts, and Start rewrites any child named Title
 * that still holds a raw IDS_ key. The constructor in this namespace calls SetData with values
 * from the pack and economy configs and passes in the localized pack name. The currency and ad
 * buttons only store the pack ID here; their mediators dispatch the unlock signals when tapped.
 */
using PrineRex.Config;
using PrineRex.LevelPacks;
using PrineRex.Localization;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
    public class LevelPackLockedWindow : Window
    {
        [SerializeField] private Image background;
        [SerializeField] private GameObject progressText;
        [SerializeField] private GameObject noProgressText;
        [SerializeField] private UnlockPackCurrencyButton currencyButton;
        [SerializeField] private UnlockPackAdButton adButton;

        [SerializeField]
        private Text title;

        public void SetData(int packID, Color color, int price, bool unlockWithProgress, string levelPackName)
        {
            // The pack number is shown one-based, so packID 0 is passed to ArabicToRoman as 1,
            // giving a title of the form "(numeral) name".
            title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") " + levelPackName;
            Debug.Log("等级窗口标题序号==" + packID);
            background.color = color;

            currencyButton.SetData(packID, price);
            adButton.SetData(packID);

            // Exactly one of the two texts is active. The progress text shows when finishing the
            // previous pack also unlocks this one, and the other text shows otherwise.
            progressText.SetActive(unlockWithProgress);
            noProgressText.SetActive(!unlockWithProgress);
            // For packID 1 to 9 the title built above is replaced by a fixed Chinese label with
            // the same numeral, so the levelPackName argument only appears for other IDs such as
            // 0.
            if (packID == 1)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 初学者";
            }
            if (packID == 2)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 中级";
            }
            if (packID == 3)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 高级1";
            }
            if (packID == 4)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 高级2";
            }
            if (packID == 5)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 专家1";
            }
            if (packID == 6)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 专家2";
            }
            if (packID == 7)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 专家3";
            }
            if (packID == 8)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 专家4";
            }
            if (packID == 9)
            {
                title.text = "(" + PrineRex.Utils.Parse.RomanNumbers.ArabicToRoman(packID + 1) + ") 专家5";
            }
            Debug.Log("等级窗口进度内容=1=" + progressText.GetComponent<Text>().text);
            // Both texts are overwritten with fixed strings on every call, so the prefab's text is
            // only logged and never shown.
            progressText.GetComponent<Text>().text = "完成前一包或选择现在如何解锁";
            Debug.Log("等级窗口进度内容=2=" + noProgressText.GetComponent<Text>().text);
            noProgressText.GetComponent<Text>().text = "您可以选择如何解锁此级别包：";
        }

        protected override void Start()
        {
            var trans = transform.GetComponentsInChildren<Transform>();
            for (int i = 0; i < trans.Length; i++)
            {
                Debug.Log("等级窗口=" + trans[i].name + "=i=" + i);
                // A text is replaced only when the child is named Title and its text exactly
                // equals one of five IDS_LEVEL_PACK keys. A title already filled by SetData
                // matches none of them and is left unchanged.
                if (trans[i].name == "Title")
                {
                    if (trans[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_WELCOME")
                    {
                        trans[i].GetComponent<Text>().text = "欢迎";
                    }
                    if (trans[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_BEGINNER")
                    {
                        trans[i].GetComponent<Text>().text = "初学者";
                    }
                    if (trans[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_INTERMEDIATE")
                    {
                        trans[i].GetComponent<Text>().text = "中级";
                    }
                    if (trans[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_ADVANCED")
                    {
                        trans[i].GetComponent<Text>().text = "高级";
                    }
                    if (trans[i].GetComponent<Text>().text == "IDS_LEVEL_PACK_EXPERT")
                    {
                        trans[i].GetComponent<Text>().text = "专家";
                    }

                }

            }
        }
    }
}
