/*
 * Changes the settings window once it starts. It hides the social buttons and the no-ads button by
 * name, then sets three labels by their position in the hierarchy.
 */
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Settings
{
    public class SettingsWindow : Window
    {
        protected override void Start()
        {
            
            var transformList = GetComponentsInChildren<Transform>();
            
            for (int i = 0; i < transformList.Length; i++)
            {
                Debug.Log("设置窗口="+transformList[i].name+"=i="+i);
                if (transformList[i].name == "FacebookBtn" || transformList[i].name == "TwitterBtn")
                {
                    transformList[i].gameObject.SetActive(false);
                }
                //去广告
                if (transformList[i].name == "NoAdsButton")
                {
                    transformList[i].gameObject.SetActive(false);
                }
            }
            
            // These indices count every transform below and including the window in depth-first
            // order, so any change to the prefab hierarchy moves which objects they hit.
            transformList[5].GetComponent<Text>().text = "设置";
            transformList[13].GetComponent<Text>().text = "音乐";
            transformList[19].GetComponent<Text>().text = "音效";
        }
    }
}
