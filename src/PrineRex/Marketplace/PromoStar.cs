/*
 * A star badge showing a multiplier, visible only above 1; e.g. 1.5 shows as 1.5x, while 1 hides
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Marketplace
{
    public class PromoStar : MonoBehaviour
    {
        [SerializeField]
        private Text textField = null;

        public void SetValue(float value)
        {
            gameObject.SetActive(value > 1);

            textField.text = value + "x";
        }
    }
}
