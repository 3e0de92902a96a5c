/*
 * A tappable pack entry in the pack list. It registers itself in a static list so other code can
 * find the button for a pack ID. Its pack ID is read from the LevelPackInfoView on the same
 * object. On Start it walks its child transforms and logs their names and texts. It also replaces
 * a title holding one of five known IDS_LEVEL_PACK_ keys with a fixed literal string.
 */
using System.Collections.Generic;
using System.Linq;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.LevelPacks
{
    [RequireComponent(typeof(LevelPackInfoView))]
    public class LevelPackButton : TapButton
    {
        /// <summary>
        /// Every button that has run Awake is kept in this static list until it is destroyed.
        /// </summary>
        private static readonly List<LevelPackButton> buttons = new List<LevelPackButton>();

        protected override void Awake()
        {
            // Registering in Awake makes the button findable through FindButton from then on,
            // before its own Start has run.
            AddButton(this);

            base.Awake();
        }

        protected override void OnDestroy()
        {
            // Removing the button on destroy keeps destroyed buttons out of FindButton's results.
            // The list is static, so it outlives any single scene.
            buttons.Remove(this);

            base.OnDestroy();
        }

        protected override void Start()
        {
            base.Start();

            Transform[] children = transform.GetComponentsInChildren<Transform>();

            for (int i = 0; i < children.Length; i++)
            {
                Debug.Log("等级小包按钮窗口=" + children[i].name + "=i=" + i);

                if (children[i].name == "Title")
                {
                    Text title = children[i].GetComponent<Text>();

                    Debug.Log(title.text);

                    // The checks run in sequence on the already updated text. No replacement
                    // string equals a later key, so at most one replacement applies.
                    if (title.text == "IDS_LEVEL_PACK_WELCOME")
                    {
                        title.text = "欢迎";
                    }
                    if (title.text == "IDS_LEVEL_PACK_BEGINNER")
                    {
                        title.text = "初学者";
                    }
                    if (title.text == "IDS_LEVEL_PACK_INTERMEDIATE")
                    {
                        title.text = "中级";
                    }
                    if (title.text == "IDS_LEVEL_PACK_ADVANCED")
                    {
                        title.text = "高级";
                    }
                    if (title.text == "IDS_LEVEL_PACK_EXPERT")
                    {
                        title.text = "专家";
                    }
                }

                if (children[i].name == "Text" || children[i].name == "text")
                {
                    Debug.Log(children[i].GetComponent<Text>().text);
                }
            }
        }

        public int PackID
        {
            // Looked up on every access, so it follows whatever pack number the info view holds at
            // that moment.
            get { return GetComponent<LevelPackInfoView>().PackID; }
        }

        static void AddButton(LevelPackButton button)
        {
            buttons.Add(button);
        }

        public static LevelPackButton FindButton(int packID)
        {
            // Returns the first registered button with that ID, or null when none is registered.
            return buttons.FirstOrDefault(b => b.PackID == packID);
        }
    }
}
