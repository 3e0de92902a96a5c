/*
 * Shows the currency reward on the result screen. An amount of 30 reads "+30", while zero or less
 * deactivates the whole object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Result
{
    public class ResultCurrency : MonoBehaviour
    {
        [SerializeField]
        Text amountText;

        public void SetCurrency(int amount)
        {
            if(amount <= 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                amountText.text = "+" + amount;
            }
        }
    }
}
