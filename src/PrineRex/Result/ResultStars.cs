/*
 * Lays out the active child stars on an arc every frame, in edit mode too, and starts their reveal
 * animations. SetAnimation shows as many stars as totalStars, animates the earned ones one after
 * another, resets the rest, and then calls Refresh so the arc matches the new set at once.
 */
using System.Collections.Generic;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Result
{
    [ExecuteInEditMode]
    public class ResultStars : TapView
    {
        [SerializeField]
        float radius;
        [SerializeField]
        float angle;
        [SerializeField]
        float scale;

        [Space]
        public float initDelay = 1.0f;
        public float starDelay = 0.35f;

        ResultStar[] starList;

        protected override void Awake()
        {
            // GetComponentsInChildren skips inactive objects by default, so only stars active at
            // Awake are collected.
            starList = GetComponentsInChildren<ResultStar>();
            base.Awake();
        }

        void LateUpdate()
        {
            Refresh();
        }

        public void SetAnimation(int stars, int totalStars)
        {
            for (int i = 0; i < starList.Length; i++)
            {
                var star = starList[i];
                star.gameObject.SetActive(i < totalStars);

                if (i < stars)
                {
                    // Earned stars start in turn: with the defaults, star 0 starts at 1.0 s, star
                    // 1 at 1.35 s and star 2 at 1.7 s.
                    var delay = initDelay + i * starDelay;
                    star.Animate(i, delay);
                }
                else
                {
                    star.Reset();
                }
            }

            Refresh();
        }

        void Refresh()
        {
            var children = GetActiveElements();
            // Centres the fan on -90 degrees: with 3 active children and angle 20 they sit at
            // -110, -90 and -70, the middle one at the origin with no tilt and full scale, the
            // outer ones tilted 20 degrees and shrunk by 20 times scale.
            var startAngle = 0.5f * (1 - children.Count) * angle - 90;

            for (int i = 0; i < children.Count; i++)
            {
                var child = transform.GetChild(i);
                var childAngle = startAngle + i * angle;
                var childAngleRad = Mathf.Deg2Rad * childAngle;

                var x = radius * Mathf.Cos(childAngleRad);
                var y = -radius - radius * Mathf.Sin(childAngleRad);

                child.localPosition = new Vector2(x, y);
                child.rotation = Quaternion.AngleAxis(-childAngle - 90, Vector3.forward);
                child.localScale = Vector3.one * (1 - scale * Mathf.Abs(childAngle + 90));
            }
        }

        List<Transform> GetActiveElements()
        {
            var list = new List<Transform>();
            for (int i = 0; i < transform.childCount; i++)
            {
                if (transform.GetChild(i).gameObject.activeInHierarchy)
                {
                    list.Add(transform.GetChild(i));
                }
            }

            return list;
        }

    }
}
