/*
 * Switches the Behaviour assigned in the inspector on during this object's Awake.
 */
using UnityEngine;

namespace PrineRex.Utils.Behaviours
{
    public class EnableOnAwake : MonoBehaviour
    {
        [SerializeField] Behaviour behaviour;

        private void Awake()
        {
            behaviour.enabled = true;
        }
    }
}
