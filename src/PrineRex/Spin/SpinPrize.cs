/*
 * Shows one wheel slot's prize amount as text; the spin window fills it through SetPrize.
 */
using UnityEngine;
using UnityEngine.UI;

using UnityEngine.SceneManagement;

namespace PrineRex.Spin
{
    public class SpinPrize : MonoBehaviour
    {
        [SerializeField]
        private Text prizeText;

        public void SetPrize(int prize)
        {
            prizeText.text = prize.ToString();
        }
    }
}
