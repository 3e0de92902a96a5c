/*
 * Sets up the gameplay backdrop and plays the win flash. Configure assigns the sprite, scales
 * bgTransform to the camera's visible area and spawns copies of the given particle systems.
 * AnimateWin drives a separate effect renderer through DOTween fades timed from
 * AnimationConstants.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;
using UnityEngine;

public class GameplayBackground : Singleton<GameplayBackground>
{
	private List<ParticleSystem> particles;

	[SerializeField]
	private SpriteRenderer effectRenderer;

	[SerializeField]
	private Transform bgTransform;

	[SerializeField]
	private Camera cam;
	
	private SpriteRenderer spriteRenderer { get { return GetComponent<SpriteRenderer>(); } }
	private Transform Transform { get { return GetComponent<Transform>(); } }	

	public void Configure(Sprite sprite, List<ParticleSystem> particles)
	{
		this.particles = particles;
		spriteRenderer.sprite = sprite;
		// Orthographic size is half the view height, so height is size*2 and width is
		// height*aspect; for example, size 5 at 16:9 gives 17.78 by 10.
		bgTransform.localScale = new Vector2(cam.orthographicSize * 2 * cam.aspect, cam.orthographicSize * 2);
		StartParticles();
	}

	public float AnimateWin()
	{
		// Kills earlier tweens on the renderer so that a repeated win does not overlap fades.
		effectRenderer.DOKill();
		
		effectRenderer.color =  Color.white.WithAlpha(0f);
		effectRenderer.DOFade(AnimationConstants.Instance.PRE_WIN_FLASH_ALHPA, AnimationConstants.Instance.PRE_WIN_DURATION);
		// After PRE_WIN_DURATION, a zero-length fade sets the post-win alpha, and a second tween
		// fades to 0 over POST_WIN_DURATION with InFlash easing.
		effectRenderer.DOFade(AnimationConstants.Instance.POST_WIN_FLASH_ALPHA, 0).SetDelay(AnimationConstants.Instance.PRE_WIN_DURATION);
		effectRenderer.DOFade(0, AnimationConstants.Instance.POST_WIN_DURATION).SetDelay(AnimationConstants.Instance.PRE_WIN_DURATION).SetEase(Ease.InFlash);

		// Returns 0 at once rather than waiting for the fades.
		return 0;
	}

	private void StartParticles()
	{
		if (particles!= null)
		{
			foreach (ParticleSystem part in particles)
			{
				// Copies are made without a parent, and each Configure call adds further copies.
				var newPart = Instantiate(part);
				newPart.Play();
			}
		}
	}
}
