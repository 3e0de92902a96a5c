/*
 * A tab page whose visibility is switched by enabling or disabling its Canvas and
 * GraphicRaycaster, with Index giving its sibling position. At Start it walks the descendant
 * transforms and logs their names and label texts. It also replaces some English Title texts with
 * Chinese ones and deactivates the parent of a Title reading COINS.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
	[RequireComponent(typeof(Canvas), typeof(GraphicRaycaster))]
	public class TabView : View
	{
		public TabType tabType;

		public int Index
		{
			get
			{
				return GetComponent<RectTransform>().GetSiblingIndex();
			}
		}

		public virtual void Activate()
		{
			// Toggling the Canvas and raycaster stops drawing and input without deactivating the
			// GameObject, so its scripts keep running.
			GetComponent<Canvas>().enabled = true;
			GetComponent<GraphicRaycaster>().enabled = true;
		}
		
		public virtual void Deactivate()
		{
			GetComponent<Canvas>().enabled = false;
			GetComponent<GraphicRaycaster>().enabled = false;
		}

        protected override void Start()
        {
            base.Start();
            // GetComponentsInChildren includes this object itself and, by default, only active
            // descendants.
            Transform[] ts = this.transform.gameObject.GetComponentsInChildren<Transform>();
            for (int i = 0; i < ts.Length; i++)
            {
                Debug.Log("Tab按钮=" + ts[i].name + "=i=" + i);
                if (ts[i].name == "Title")
                {
                    Debug.Log(ts[i].GetComponent<Text>().text);
                    if ("SPECIAL DEALS" == ts[i].GetComponent<Text>().text)
                    {
                        ts[i].GetComponent<Text>().text = "特价优惠";
                    }
                    if ("COINS" == ts[i].GetComponent<Text>().text)
                    {
                        // This hides the whole object holding that title; the loop still visits
                        // its remaining transforms because the array was taken up front.
                        ts[i].parent.gameObject.SetActive (false);
                    }
                    if("BACKGROUNDS" == ts[i].GetComponent<Text>().text)
                    {
                        ts[i].GetComponent<Text>().text = "背景";
                    }
                    if ("LASERS" == ts[i].GetComponent<Text>().text)
                    {
                        ts[i].GetComponent<Text>().text = "激光";
                    }
                    
                }
                if (ts[i].name == "Text")
                {
                    Debug.Log(ts[i].GetComponent<Text>().text);
                }
                if (ts[i].name == "text")
                {
                    Debug.Log(ts[i].GetComponent<Text>().text);
                }
                if (ts[i].name == "Levels")
                {
                    Transform[] ts_level = this.transform.gameObject.GetComponentsInChildren<Transform>();
                    for (int j = 0; j < ts_level.Length; j++)
                    {
                        Debug.Log("Levels子对象=" + ts_level[j].name + "=j=" + j);
                        if (ts_level[j].name == "Title")
                        {
                            Debug.Log(ts_level[j].GetComponent<Text>().text);
                        }
                        if (ts_level[j].name == "Text")
                        {
                            Debug.Log(ts_level[j].GetComponent<Text>().text);
                        }
                        if (ts_level[j].name == "text")
                        {
                            Debug.Log(ts_level[j].GetComponent<Text>().text);
                        }
                    }
                }
            }
        }
    }
}
