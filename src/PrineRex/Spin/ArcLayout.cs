/*
 * Spreads the children evenly around a full circle of the given radius, and turns each one so its
 * up axis points away from the centre. It runs once on Awake, in edit mode as well as in play.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

namespace PrineRex.Spin
{
    [ExecuteInEditMode]
    public class ArcLayout : MonoBehaviour
    {
        [SerializeField]
        private float radius;
        [SerializeField]
        private float angleOffset;

        private void Awake()
        {
            Refresh();
        }

        private void Refresh()
        {
            int childCount = transform.childCount;
            float angleBetween = 2 * Mathf.PI / childCount;
            float offsetRadians = Mathf.Deg2Rad * angleOffset;
            for (int i = 0; i < childCount; i++)
            {
                Transform child = transform.GetChild(i);
                // Children are placed clockwise from angleOffset. With 4 children and an offset of
                // 90, child 0 sits at the top and child 1 at the right.
                float angle = -i * angleBetween + offsetRadians;
                child.localPosition = new Vector3(Mathf.Cos(angle), Mathf.Sin(angle), 0) * radius;
                child.localRotation = Quaternion.LookRotation(Vector3.forward, child.localPosition);
            }
        }
    }
}
