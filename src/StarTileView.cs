/*
 * Animates a star tile by tinting its rotatable graphic and glow between the off and on colours.
 * When energized with animation it also plays a sound and a halo burst. The inherited energized
 * flag and energizeDue gate the two directions. IsEnergizedAnimation turns true only once the tint
 * tween has reached the on colour exactly.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using DG.Tweening;
using static AudioController;

public class StarTileView : TileView 
{
	public override void Initialize(int id, TileGraphicsUsableData tileGraphicsUsableData, Color foregroundOffColor, Color foregroundOnColor, Color CTAColor, int rotation) 
	{
		base.Initialize(id, tileGraphicsUsableData, foregroundOffColor, foregroundOnColor, CTAColor, rotation);

		additionalGraphicsRenderer.color = additionalGraphicsRenderer.color.WithAlpha(0f);
		// Puts the tile in its off state with zero-length tweens and no sound.
		DeenergizeAnimation(false);
	}

	//Overrides---------------------------------

	public override float Deenergize()
	{
		return DeenergizeAnimation(true);
	}

	private float DeenergizeAnimation(bool animate)
	{
		if (energized)
			return 0f;
		energizeDue = false;

		KillSpriteAnimations(true);		
		// A duration of 0 makes each tween snap, so one code path serves the animated and instant
		// cases.
		var animationDuration = animate ? AnimationConstants.Instance.STAR_DEENERGIZE_DURATION : 0;
		glowRenderer.DOFade(0f, animationDuration);
		rotatableGraphicsRenderer.DOColor(foregroundOffColor, animationDuration);
		additionalGraphicsRenderer.DOFade(0f, animationDuration);
		return 0f;
	}

	public override float Energize(float delay, bool animate) 
	{
		if (!energized || energizeDue)
			return 0f;
		// Stops repeated calls stacking tweens until a Deenergize clears it.
		energizeDue = true;

		KillSpriteAnimations(false);
		
		var animationDuration = animate ? AnimationConstants.Instance.STAR_ENERGIZE_DURATION : 0;
		glowRenderer.DOColor(foregroundOnColor, animationDuration).SetDelay(delay);
		rotatableGraphicsRenderer.DOColor(foregroundOnColor, animationDuration).SetDelay(delay);
		if (animate) 
		{
			PlayStarSound();
			// The halo starts at 25% alpha and unit scale, then fades to 0 while it scales to 3
			// over STAR_ENERGIZE_HALO_DURATION. The delay argument does not apply to it.
			additionalGraphicsRenderer.color = foregroundOnColor.WithAlpha(0.25f);
			additionalGraphicsRenderer.DOFade(0f, AnimationConstants.Instance.STAR_ENERGIZE_HALO_DURATION).SetEase(Ease.OutSine);
			additionalGraphicsTransform.localScale = (Vector3.one);
			additionalGraphicsTransform.DOScale(3f, AnimationConstants.Instance.STAR_ENERGIZE_HALO_DURATION).SetEase(Ease.OutSine);
		}
		else
		{
			additionalGraphicsRenderer.color = foregroundOnColor.WithAlpha(0);
		}
		return 0f;
	}
	
	/// <summary>
	/// An exact colour match, so any tint partway through its tween returns false.
	/// </summary>
	public override bool IsEnergizedAnimation () { return rotatableGraphicsRenderer.color == foregroundOnColor; }
}
