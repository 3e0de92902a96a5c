/*
 * In Start, deactivates the window's own GameObject. It then walks every Transform found under the
 * window and rewrites labels by name to fixed Chinese texts, logging each name, its index and each
 * label's current text.
 */
using PrineRex.Windows;
using UnityEngine;
using UnityEngine.UI;
using PrineRex.Utils.Tools;

namespace PrineRex.QuitGame
{
    
    public class QuitGameWindow : Window
    {
        protected override void Start()
        {
            // The GameObject is switched off first, but the child walk below still runs within
            // this same call.
            gameObject.SetActive(false);
            Transform[] allChildren = transform.GetComponentsInChildren<Transform>();
            for (var i = 0; i < allChildren.Length; i++)
            {
                Debug.Log("退出窗口=" + allChildren[i].name + "=i=" + i);
                if (allChildren[i].name == "Title")
                {
                    Debug.Log(allChildren[i].GetComponent<Text>().text);
                    allChildren[i].GetComponent<Text>().text = "退出游戏";
                }
                // Children named Text are told apart by their current content. Anything other than
                // Yes or No becomes the question text, while Yes and No get their Chinese answers.
                // The first check runs before the Yes and No rewrites, so a label starting as Yes
                // is never turned into the question.
                if (allChildren[i].name == "Text")
                {
                    Debug.Log(allChildren[i].GetComponent<Text>().text);
                    if (allChildren[i].GetComponent<Text>().text != "Yes" && allChildren[i].GetComponent<Text>().text != "No")
                    {
                        allChildren[i].GetComponent<Text>().text = "你确定想退出游戏吗？";
                    }
                    if (allChildren[i].GetComponent<Text>().text == "Yes")
                    {
                        allChildren[i].GetComponent<Text>().text = "是的";
                    }
                    if (allChildren[i].GetComponent<Text>().text == "No")
                    {
                        allChildren[i].GetComponent<Text>().text = "不";
                    }
                }
                // Labels named lowercase "text" are only logged, never changed.
                if (allChildren[i].name == "text")
                {
                    Debug.Log(allChildren[i].GetComponent<Text>().text);
                }

            }
        }
    }
}
