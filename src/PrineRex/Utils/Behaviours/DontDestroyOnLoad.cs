/*
 * Marks its GameObject to survive scene loads as soon as it wakes; Singleton adds this component
 * to the objects it creates.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
