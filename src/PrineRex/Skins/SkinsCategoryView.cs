/*
 * View for one skin category: it holds the item buttons in a container and derives its index from
 * its sibling position. Once it starts, it logs the names of all its descendants and hides any
 * Title whose text is BACKGROUNDS or LASERS.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Skins
{
    public class SkinsCategoryView : TapView
    {
        [SerializeField]
        private Transform container;

        [SerializeField]
        private Text title;

        public void SetTitle(string title)
        {
            this.title.text = title;
            // The title text is set and then hidden straight away, so it is not shown through this
            // call.
            this.title.gameObject.SetActive(false);
        }

        public void SetSkinButtons(IEnumerable<SkinShopItemButton> itemButtons)
        {
            foreach (var component in itemButtons)
            {
                // Buttons are appended in enumeration order, which becomes the sibling index that
                // each button uses as its item index.
                component.transform.SetParent(container);
                // Resets scale after reparenting, since SetParent keeps world scale by default and
                // the local scale can otherwise change.
                component.transform.localScale = Vector3.one;
            }
        }

        public IEnumerable<SkinShopItemButton> GetSkinButtons()
        {
            return container.GetComponentsInChildren<SkinShopItemButton>();
        }

        public int Index { get { return transform.GetSiblingIndex(); } }
        
        protected override void Start()
        {
            base.Start();
            
            var transformList = GetComponentsInChildren<Transform>();
            
            // The list includes this object itself. Any object named Title, Text or text must
            // carry a Text component, or GetComponent returns null here.
            for (int i = 0; i < transformList.Length; i++)
            {
                Debug.Log("皮肤类别窗口="+transformList[i].name+"=i="+i);
                
                if (transformList[i].name == "Title")
                {
                    Debug.Log(transformList[i].GetComponent<Text>().text);
                    // Compares the exact text, so case or any change to the label stops these
                    // titles from being hidden.
                    if (transformList[i].GetComponent<Text>().text == "BACKGROUNDS")
                    {
                        transformList[i].gameObject.SetActive(false);
                    }
                    if (transformList[i].GetComponent<Text>().text == "LASERS")
                    {
                        transformList[i].gameObject.SetActive(false);
                    }
                }
                
                if(transformList[i].name == "Text")
                {
                    Debug.Log(transformList[i].GetComponent<Text>().text);
                }
                if(transformList[i].name == "text")
                {
                    Debug.Log(transformList[i].GetComponent<Text>().text);
                }
                
            }
        }
    }
}
