/*
 * Builds a Roman numeral by greedy subtraction over a descending table.
 */
using System.Text;

namespace PrineRex.Utils.Parse
{
    public static class RomanNumbers
    {
        /// <summary>
        /// Parallel to numerals; the subtractive pairs (900, 400, 90, 40, 9, 4) let the greedy loop
        /// write CM or IV directly.
        /// </summary>
        private static readonly int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        private static readonly string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };

        /// <summary>
        /// 14 gives "XIV". Numbers below 1 have no numeral and give their decimal digits.
        /// </summary>
        public static string ArabicToRoman(int number)
        {
            if (number < 1)
            {
                return number.ToString();
            }
            var result = new StringBuilder();
            // 14 takes X, leaving 4, which matches IV. Nothing caps the size: 4000 gives MMMM.
            for (int i = 0; i < values.Length; i++)
            {
                while (number >= values[i])
                {
                    result.Append(numerals[i]);
                    number -= values[i];
                }
            }
            return result.ToString();
        }
    }
}
