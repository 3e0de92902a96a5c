/*
 * Restart button on the result screen. Its Start does the same child walk as the continue button,
 * switching Panel_Coins and GameCenterButton on and Image_PlusCoins off, then writes the restart
 * label into the Text at index 2.
 */
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Result
{
    public class ResultRestartButton : TapButton
    {
        protected override void Start()
        {
            base.Start();
            Transform[] allChildren = transform.GetComponentsInChildren<Transform>();
            for (var i = 0; i < allChildren.Length; i++)
            {
                Debug.Log("继续按钮=" + allChildren[i].name + "=i=" + i);
                if (allChildren[i].name == "Panel_Coins"||allChildren[i].name=="GameCenterButton")
                {
                    allChildren[i].gameObject.SetActive(true);
                }
                if (allChildren[i].name == "Image_PlusCoins")
                {
                    allChildren[i].gameObject.SetActive(false);
                }

            }
            allChildren[2].GetComponent<UnityEngine.UI.Text>().text = "重新开始";
        }
    }
}
