/*
 * Tweens the attached camera's background colour. The colour the camera had at Awake is kept so it
 * can be restored later.
 */
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Gameplay
{
    [RequireComponent(typeof(Camera))]
    public class FrameworkCamera : TapView
    {
        private Color startColor;
        
        protected override void Awake()
        {
            startColor = GetComponent<Camera>().backgroundColor;
            
            base.Awake();
        }

        public void AnimateToDefault(bool animate = true)
        {
            AnimateToColor(startColor, animate);
        }

        public void AnimateToColor(Color color, bool animate = true)
        {
            var camera = GetComponent<Camera>();
            camera.DOKill();
            // Every new tween first kills any colour tween still running. With animate false the
            // duration is zero, so the colour changes effectively at once.
            camera.DOColor(color, !animate ? 0f : 0.2f);
        }
    }
}
