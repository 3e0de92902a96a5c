// Stand-in for UnityEngine.EventSystems.Physics2DRaycaster (Unity UI event system): the raycaster a
// camera carries for 2D colliders. The stand-in has no 2D physics and so no colliders to hit:
// a raycast adds nothing. Objects in the world are reached by the input's click PATH instead.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    [RequireComponent(typeof(Camera))]
    public class Physics2DRaycaster : BaseRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList) { }
    }
}
