/*
 * On Start, logs every child transform and sets the text of any child named "Text" to a fixed
 * label. GetComponentsInChildren also returns the button's own transform.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
	public class GiftContinueButton : TapButton
	{
		protected override void Start()
		{
			base.Start();

			Transform[] children = this.transform.GetComponentsInChildren<Transform>();
			for (int i = 0; i < children.Length; i++)
			{
				Debug.Log("等级奖励窗口继续按钮="+children[i].name+"=i="+i);
				if (children[i].name == "Text")
				{
					children[i].GetComponent<Text>().text = "继续";
				}
			}
		}
	}
}
