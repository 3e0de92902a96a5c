/*
 * The window shown when the player lacks currency; on start it logs its children and overwrites
 * the title and body text with fixed strings. NoCurrencyWindowMediator closes it once currency
 * rises.
 */
using PrineRex.Economy;
using PrineRex.Strange;
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class NoCurrencyWindow : Window
    {
        [Inject]
        private EconomyModel economyModel = null;

        protected override void Start()
        {
            base.Start();

            // Covers the window itself and its active descendants; every child named Title or Text
            // must carry a Text component, or the assignment throws.
            Transform[] transforms = gameObject.GetComponentsInChildren<Transform>();

            for (int i = 0; i < transforms.Length; i++)
            {
                Debug.Log("没有货币窗口=" + transforms[i].name + "=i=" + i);
                if (transforms[i].name == "Title")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);
                    transforms[i].GetComponent<Text>().text = "需要金币？";
                }

                if (transforms[i].name == "Text")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);
                    transforms[i].GetComponent<Text>().text = "这里有一些特价优惠";
                }

                if (transforms[i].name == "text")
                {
                    Debug.Log(transforms[i].GetComponent<Text>().text);

                }
            }
        }
    }
}
