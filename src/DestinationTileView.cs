/*
 * Drives a destination tile's look and sound through its own material copy, whose "_Fill" float
 * goes from 0 (empty) to 1 (full), plus a glow, a halo and sparks. Initialize copies the material,
 * sets its fill colours, then snaps the tile to its off state. Energize runs only while the
 * inherited energized flag is true and no energize is already due, and Deenergize runs only while
 * it is false. IsEnergizedAnimation reads the fill back, and haptics fire only when it is exactly
 * 1. AnimateWin swaps the halo sprite after a delay, then grows and fades it.
 */
using PrineRex.Utils.Extensions;
using UnityEngine;
using DG.Tweening;
using PrineRex.Api;
using static AudioController;

public class DestinationTileView : TileView 
{
	private Material material;
	[SerializeField] private ParticleSystem sparks;
	[SerializeField] private Sprite winSprite;

	public override void Initialize(int id, TileGraphicsUsableData tileGraphicsUsableData, Color foregroundOffColor, Color foregroundOnColor, Color CTAColor, int rotation) 
	{
		// Each tile gets its own material, so its "_Fill" moves alone rather than on every
		// renderer that shares the original. OnDestroy releases this copy.
		material = new Material(rotatableGraphicsRenderer.material);
		rotatableGraphicsRenderer.material = material;
		material.SetColor("_FillColor", foregroundOnColor);
		material.SetColor("_EmptyColor", foregroundOffColor);

		base.Initialize(id, tileGraphicsUsableData, foregroundOffColor, foregroundOnColor, CTAColor, rotation);
		// The halo starts fully transparent. Energize brings it in.
		additionalGraphicsRenderer.color = additionalGraphicsRenderer.color.WithAlpha(0f);
		// With false, every tween has zero length and no sound plays, so a new tile shows its
		// empty state at once.
		DeenergizeAnimation(false);
	}

	//Overrides---------------------------------

	public override float Deenergize()
	{
		return DeenergizeAnimation(true);
	}

	private float DeenergizeAnimation(bool animate) {
		if (energized)
			return 0f;
		// Clearing energizeDue lets the next Energize call run again.
		energizeDue = false;

		// Passing true completes running tweens, the material's included, so they end before the
		// off tweens start from their end values.
		KillSpriteAnimations(true);		
		glowRenderer.DOFade(0f, animate ? AnimationConstants.Instance.DESTINATION_GLOW_DEENERGIZE_DURATION : 0);
		material.DOFloat(0, "_Fill", animate ? AnimationConstants.Instance.DESTINATION_DEENERGIZE_DURATION : 0);
		additionalGraphicsRenderer.DOFade(0f, animate ? AnimationConstants.Instance.STAR_DEENERGIZE_DURATION : 0);
		
		if (animate) {
			PlayDestinationOffSound();
		}

		sparks.Stop();
		return 0f;
	}

	public override float Energize(float delay, bool animate) {
		if (!energized || energizeDue)
			return 0f;
		// Set before any tween starts, so a second call while this one is pending returns 0 and
		// stacks nothing.
		energizeDue = true;

		KillSpriteAnimations(false);
		
		glowRenderer.DOColor(foregroundOnColor, animate ? AnimationConstants.Instance.DESTINATION_GLOW_ENERGIZE_DURATION : 0).SetDelay(delay);
		if (animate) 
		{
			PlayDestinationOnSound();
			// Haptics run when the fill reaches 1, that is, delay plus
			// DESTINATION_ENERGIZE_DURATION after this call.
			material.DOFloat(1, "_Fill", AnimationConstants.Instance.DESTINATION_ENERGIZE_DURATION).SetDelay(delay).OnComplete(HapticFeedback);
			additionalGraphicsRenderer.color = foregroundOnColor.WithAlpha(0);
			
			// The flash fades in after REPORTED and the fade-out waits REPORTED + FLASH, so it
			// starts as the flash ends. With 0.3 and 0.1 the halo peaks at 0.4 s, then fades over
			// the fade-out time.
			additionalGraphicsRenderer.DOFade(1f, AnimationConstants.Instance.DESTINATION_ENERGIZE_HALO_FLASH_DURATION).SetDelay(AnimationConstants.Instance.DESTINATION_ENERGIZE_REPORTED_DURATION).SetEase(Ease.Linear);
			additionalGraphicsRenderer.DOFade(0f, AnimationConstants.Instance.DESTINATION_ENERGIZE_HALO_FADEOUT_DURATION)
				.SetDelay(AnimationConstants.Instance.DESTINATION_ENERGIZE_REPORTED_DURATION+AnimationConstants.Instance.DESTINATION_ENERGIZE_HALO_FLASH_DURATION).SetEase(Ease.OutSine);
		}
		else
		{
			// The instant path sets the fill straight to 1, so IsEnergizedAnimation is true at
			// once, with no sound or haptics.
			material.SetFloat("_Fill", 1);
			additionalGraphicsRenderer.color = foregroundOnColor.WithAlpha(0);
		}
		sparks.Play();
		return 0f;
	}

	private void HapticFeedback() 
	{
		if(IsEnergizedAnimation())
		{
			TApi.TriggerHapticFeedback();
		}
	}

	//Functions---------------------------------
	//Animations--------------------------------

	public float AnimateWin()
	{
		// This zero-length scale tween works as a timer that puts in winSprite after
		// PRE_WIN_DURATION. The next line sets the win colour at the same moment.
		additionalGraphicsTransform.DOScale(Vector2.one, 0f).SetDelay(AnimationConstants.Instance.PRE_WIN_DURATION).OnComplete(() => { additionalGraphicsRenderer.sprite = winSprite; });
		additionalGraphicsRenderer.DOColor(foregroundOnColor.WithAlpha(AnimationConstants.Instance.DESTINATION_WIN_ALPHA), 0f).SetDelay(AnimationConstants.Instance.PRE_WIN_DURATION);

		// From PRE_WIN_DURATION on, the halo fades to transparent while it grows to
		// DESTINATION_WIN_SCALE, both over POST_WIN_DURATION.
		additionalGraphicsRenderer.DOFade(0f, AnimationConstants.Instance.POST_WIN_DURATION).SetDelay(AnimationConstants.Instance.PRE_WIN_DURATION).SetEase(Ease.OutSine);
		additionalGraphicsTransform.DOScale(Vector2.one * AnimationConstants.Instance.DESTINATION_WIN_SCALE, AnimationConstants.Instance.POST_WIN_DURATION).SetDelay(AnimationConstants.Instance.PRE_WIN_DURATION).SetEase(Ease.OutSine);
		return 0f;
	}

	//Overrides---------------------------------
	protected override void KillSpriteAnimations(bool complete=false)
	{
		base.KillSpriteAnimations(complete);
		// Also kills tweens on the material copy, such as the "_Fill" tween, completing them when
		// complete is true.
		material.DOKill(complete);
	}

	private void OnDestroy()
	{
		// The tile's own material copy goes with the tile.
		Destroy(material);
	}

	/// <summary>
	/// The comparison is exact, so a fill partway through its tween or killed short of 1 counts as
	/// not energized.
	/// </summary>
	public override bool IsEnergizedAnimation() {return material.GetFloat("_Fill") == 1;}
}
