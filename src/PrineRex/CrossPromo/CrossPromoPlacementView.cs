/*
 * Button view for one cross-promo placement. Setting Data swaps the image to the sprite for this
 * placement's image type, and SetEnabled shows or hides the whole GameObject. Pointer press
 * handling runs only when animateClick is set.
 */
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace PrineRex.CrossPromo
{
    public class CrossPromoPlacementView : TapButton
    {
        public CrossPromoPlacement placement;
        [SerializeField]
        private Image image;
        [SerializeField]
        private bool animateClick;

        private CrossPromoData data;

        public CrossPromoData Data
        {
            get { return data; }
            set
            {
                data = value;
                // A null entry, which GetData returns when nothing is eligible, clears the image.
                if (data != null)
                {
                    image.sprite = data.GetSprite(placement);
                }
                else
                {
                    image.sprite = null;
                }
            }
        }

        public void SetEnabled(bool enabled)
        {
            gameObject.SetActive(enabled);
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            // Without animateClick, the base TapButton pointer handling is skipped for both press
            // and release.
            if (animateClick)
            {
                base.OnPointerUp(eventData);
            }
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            if (animateClick)
            {
                base.OnPointerDown(eventData);
            }
        }
    }
}
