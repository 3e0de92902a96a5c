/*
 * Turns a number of seconds into a countdown of hours, minutes and seconds, each followed by a
 * unit and a space.
 */
using UnityEngine;

namespace PrineRex.Marketplace
{
    public static class RemainingTimeParser
    {
        public static string Parse(float secondsRemaining)
        {
            // Rounds up first, e.g. 3725.2 becomes 3726, giving hours 1, minutes 2 and seconds 6;
            // zero gives minutes and seconds of 0 and no hours part.
            var parsed = Mathf.CeilToInt(secondsRemaining);

            int minutes = Mathf.FloorToInt((parsed / 60f) % 60);
            int hours = Mathf.FloorToInt(parsed / 3600f);

            parsed = Mathf.RoundToInt(parsed % 60f);

            string result = string.Empty;

            if (hours > 0)
            {
                result += hours + "时 ";
            }

            result += minutes + "分 ";

            return result + parsed + "秒 ";
        }
    }
}
