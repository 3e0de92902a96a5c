/*
 * Marks the canvas whose own transform parents the windows.
 */
using UnityEngine;

namespace PrineRex.Windows {
  [RequireComponent(typeof(Canvas))]
  public class WindowCanvas : MonoBehaviour {

    public Transform WindowParent => transform;

  }
}
