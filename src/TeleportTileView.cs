/*
 * Shows a teleport tile as three copies of the additional sprite. Each copy shrinks to zero in an
 * endless loop, and the loops start a third of TELEPORT_ANIMATION_DURATION apart, which staggers
 * the pulses evenly. Initialize gives the second and third renderers the same additional sprite
 * and starts the first loop. The other two loops are scheduled with Invoke. PlaySound only plays
 * the teleport sound, and IsEnergizedAnimation returns the energizedAnimation field.
 */
using UnityEngine;
using DG.Tweening;
using static AudioController;

public class TeleportTileView : TileView
{
    [SerializeField] Transform additionalGraphics2Transform;
    [SerializeField] SpriteRenderer additionalGraphics2Renderer;

    [SerializeField] Transform additionalGraphics3Transform;
    [SerializeField] SpriteRenderer additionalGraphics3Renderer;

    bool energizedAnimation;

    public override void Initialize(int id, TileGraphicsUsableData tileGraphicsUsableData, Color foregroundOffColor, Color foregroundOnColor, Color CTAColor, int rotation)
    {
        // The base call runs first, then the extra renderers get their sprite and the loops start.
        base.Initialize(id, tileGraphicsUsableData, foregroundOffColor, foregroundOnColor, CTAColor, rotation);

        additionalGraphics2Renderer.sprite = tileGraphicsUsableData.additionalSprite;
        additionalGraphics3Renderer.sprite = tileGraphicsUsableData.additionalSprite;
        StartTeleportAnimation();
    }

    // Functions ------------- ---------------
    // Animations ------------- ---------------

    public float PlaySound()
    {
        PlayTeleportSound();
        return 0f;
    }

    // Overrides ------------- ---------------

    public override bool IsEnergizedAnimation () { return energizedAnimation; }

	private void StartTeleportAnimation()
    {
		var sequence = DOTween.Sequence();
        // One scale tween sits at time 0. Loops of -1 repeat forever, and Restart snaps the scale
        // back to its start value on each cycle.
        sequence.Insert(0, additionalGraphicsTransform.DOScale(Vector3.zero, AnimationConstants.Instance.TELEPORT_ANIMATION_DURATION));
        sequence.SetLoops(-1, LoopType.Restart);
        sequence.Play();
        // With a duration of 1.5 s, the second loop starts at 0.5 s and the third at 1.0 s. Invoke
        // finds methods by their string name, so renaming either method stops it running without
        // any compile error.
        Invoke("StartSecondSequence", AnimationConstants.Instance.TELEPORT_ANIMATION_DURATION / 3f);
        Invoke("StartThirdSequence", AnimationConstants.Instance.TELEPORT_ANIMATION_DURATION * 2f / 3f);

    }

    private void StartSecondSequence()
    {
        var sequence = DOTween.Sequence();
        // This loop is the same as the first but runs on the second graphic.
        sequence.Insert(0, additionalGraphics2Transform.DOScale(Vector3.zero, AnimationConstants.Instance.TELEPORT_ANIMATION_DURATION));
        sequence.SetLoops(-1, LoopType.Restart);
        sequence.Play();

    }

    private void StartThirdSequence()
    {
        var sequence = DOTween.Sequence();
        // This loop runs on the third graphic and puts it one third of a cycle behind the second.
        sequence.Insert(0, additionalGraphics3Transform.DOScale(Vector3.zero, AnimationConstants.Instance.TELEPORT_ANIMATION_DURATION));
        sequence.SetLoops(-1, LoopType.Restart);
        sequence.Play();
    }
}
