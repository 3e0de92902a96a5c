/*
 * Extends the UI graphic raycaster so that one pointer event is raycast first by a target
 * raycaster set from outside, then by this canvas's own graphics, both adding to the same result
 * list.
 */
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PrineRex.Gameplay
{
    public class GameplayRaycaster : GraphicRaycaster
    {
        private BaseRaycaster raycaster;

        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            // Until SetTargetRaycaster has been called, or while this raycaster is disabled, no
            // hits are reported, not even this canvas's own.
            if (raycaster == null || !enabled)
                return; 

            eventData.position = eventData.position;

            raycaster.Raycast(eventData, resultAppendList);

            base.Raycast(eventData, resultAppendList);
        }

        public void SetTargetRaycaster(BaseRaycaster raycaster)
        {
            this.raycaster = raycaster;
        }
    }
}
