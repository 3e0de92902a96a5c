/*
 * Drives one board tile's sprites. Initialize fills the renderers from graphics data and sets the
 * starting turn, and ApplyRotation adds a quarter turn. Energize and Deenergize tween the main
 * sprite's colour and the glow between the off and on colours, each gated by the energized flag.
 * AnimateHint and HideHint show or hide a separate mark.
 */
using System.Collections.Generic;
using DG.Tweening;
using PrineRex.Utils.Extensions;
using UnityEngine;

/// <summary>
/// One tile on the board. LevelView sets energized before Energize or Deenergize run; the views
/// only animate towards it.
/// </summary>
public class TileView : MonoBehaviour
{
	[SerializeField] protected SpriteRenderer rotatableGraphicsRenderer;
	[SerializeField] protected SpriteRenderer additionalGraphicsRenderer;
	[SerializeField] protected Transform additionalGraphicsTransform;
	[SerializeField] protected SpriteRenderer glowRenderer;
	[SerializeField] private SpriteRenderer linkRenderer;
	[SerializeField] private SpriteRenderer hintRenderer;

	protected Color foregroundOffColor;
	protected Color foregroundOnColor;
	private Color ctaColor;
	[HideInInspector] public bool energized;
	/// <summary>
	/// Set by an Energize that started tweening and cleared by Deenergize, so a second Energize in
	/// between does nothing.
	/// </summary>
	protected bool energizeDue;

	public int id { get; private set; }
	public List<ConnectionAnimationDistance> connectionDistances { get; private set; }
	private bool rotatable;
	/// <summary>
	/// Counts quarter turns and rises by one per ApplyRotation.
	/// </summary>
	private int rotation;

	public virtual void Initialize(int id, TileGraphicsUsableData data, Color foregroundOffColor, Color foregroundOnColor, Color CTAColor, int rotation)
	{
		this.id = id;
		this.foregroundOffColor = foregroundOffColor;
		this.foregroundOnColor = foregroundOnColor;
		ctaColor = CTAColor;
		connectionDistances = data.connectionDistances;
		rotatable = data.rotatable;
		// The sprite's own turn to the authored sides, then the tile's turns.
		this.rotation = data.rotation + rotation;

		rotatableGraphicsRenderer.sprite = data.mainSprite;
		rotatableGraphicsRenderer.color = foregroundOffColor;
		additionalGraphicsRenderer.sprite = data.additionalSprite;
		glowRenderer.sprite = data.glowSprite;
		// The glow starts in the on colour at zero alpha, so Energize only has to fade it in.
		glowRenderer.color = foregroundOnColor.WithAlpha(0f);
		linkRenderer.sprite = data.linkSprite;
		linkRenderer.gameObject.SetActive(data.linkSprite != null);
		hintRenderer.sprite = data.hintSprite;
		hintRenderer.gameObject.SetActive(false);
		rotatableGraphicsRenderer.transform.localRotation = Quaternion.Euler(0f, 0f, Angle());
	}

	private float Angle()
	{
		// A tile that is not rotatable stays at 0 degrees, though rotation still counts its turns.
		return rotatable ? GameplayViewUtils.GetRotationInDegrees(rotation) : 0f;
	}

	/// <summary>
	/// One quarter turn clockwise; returns how long the sequencer waits before the beams move.
	/// </summary>
	public virtual float ApplyRotation(bool animate)
	{
		rotation++;
		var constants = AnimationConstants.Instance;
		// Stops a turn still running where it is; the new tween heads for the angle of the new
		// count.
		rotatableGraphicsRenderer.transform.DOKill();
		rotatableGraphicsRenderer.transform.DOLocalRotate(new Vector3(0f, 0f, Angle()), animate ? constants.ROTATION_DURATION : 0f);
		if (linkRenderer.gameObject.activeSelf && animate)
		{
			// Completes any bounce still running before the new pair starts.
			linkRenderer.transform.DOKill(true);
			linkRenderer.transform.DOScale(constants.LINK_SCALE, constants.LINK_BOUCE_UP_DURATION).SetEase(constants.LINK_BOUNCE_UP_EASING);
			// The delay equals the up tween's length, so the two scale tweens play one after the
			// other.
			linkRenderer.transform.DOScale(1f, constants.LINK_BOUNCE_DOWN_DURATION).SetDelay(constants.LINK_BOUCE_UP_DURATION).SetEase(constants.LINK_BOUNCE_DOWN_EASING);
		}
		return animate ? constants.ROTATION_REPORT_DURATION : 0f;
	}

	public virtual float Energize(float delay, bool animate)
	{
		// Returns at once unless energized is true and no energize is already under way.
		if (!energized || energizeDue)
			return 0f;
		energizeDue = true;

		KillSpriteAnimations(false);
		var duration = animate ? AnimationConstants.Instance.CONNECTION_ANIMATION_DURATION : 0f;
		rotatableGraphicsRenderer.DOColor(foregroundOnColor, duration).SetDelay(delay);
		glowRenderer.DOFade(1f, duration).SetDelay(delay);
		// Returns 0 although the tweens last delay plus duration, so the caller does not wait for
		// them.
		return 0f;
	}

	public virtual float Deenergize()
	{
		if (energized)
			return 0f;
		energizeDue = false;

		// Completing with true finishes any running energize first, so the tween back to the off
		// colour starts from the on colour.
		KillSpriteAnimations(true);
		rotatableGraphicsRenderer.DOColor(foregroundOffColor, AnimationConstants.Instance.DEENERGIZE_DURATION);
		glowRenderer.DOFade(0f, AnimationConstants.Instance.DEENERGIZE_DURATION);
		return 0f;
	}

	/// <summary>
	/// Shows the hint mark in the call-to-action colour.
	/// </summary>
	public float AnimateHint()
	{
		hintRenderer.DOKill();
		hintRenderer.gameObject.SetActive(true);
		// Alpha is set to 0 first, so the fade always starts from clear, even if the hint was
		// already shown.
		hintRenderer.color = ctaColor.WithAlpha(0f);
		hintRenderer.DOFade(1f, AnimationConstants.Instance.HINT_ANIMATION_DURATION);
		return 0f;
	}

	public void HideHint()
	{
		hintRenderer.DOKill();
		hintRenderer.gameObject.SetActive(false);
	}

	public bool IsHintShown { get { return hintRenderer.gameObject.activeSelf; } }

	public virtual bool IsEnergizedAnimation()
	{
		// False while the colour is still between off and on.
		return rotatableGraphicsRenderer.color == foregroundOnColor;
	}

	/// <summary>
	/// Link and hint tweens are not touched.
	/// </summary>
	protected virtual void KillSpriteAnimations(bool complete = false)
	{
		rotatableGraphicsRenderer.DOKill(complete);
		additionalGraphicsRenderer.DOKill(complete);
		glowRenderer.DOKill(complete);
	}
}
