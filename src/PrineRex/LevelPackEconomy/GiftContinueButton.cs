using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPackEconomy
{
	/// <summary>
	/// Sets the label text of every child named "Text" at start.
	/// </summary>
	public class GiftContinueButton : TapButton
	{
		protected override void Start()
		{
			base.Start();

			Transform[] cblist = this.transform.GetComponentsInChildren<Transform>();
			for (int i = 0; i < cblist.Length; i++)
			{
				Debug.Log("等级奖励窗口继续按钮="+cblist[i].name+"=i="+i);
				if (cblist[i].name == "Text")
				{
					cblist[i].GetComponent<Text>().text = "继续";
				}
			}
		}
	}
}
