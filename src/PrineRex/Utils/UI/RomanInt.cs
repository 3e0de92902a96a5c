using PrineRex.Utils.Parse;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Utils.UI
{
    /// <summary>
    /// Shows its Value as a Roman numeral on the Text of its object.
    /// </summary>
    [RequireComponent(typeof(Text))]
    public class RomanInt : MonoBehaviour
    {
        private int value;

        public int Value
        {
            get { return value; }
            set
            {
                this.value = value;
                GetComponent<Text>().text = RomanNumbers.ArabicToRoman(value);
            }
        }
    }
}
