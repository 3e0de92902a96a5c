/*
 * Holds tunable animation timings, easings, scales and alpha values as a ScriptableObject asset,
 * read through a lazily loaded static Instance. The first Instance read loads the
 * AnimationConstants assets found by Resources and keeps the first one. Later reads share that
 * single object, so any edit to the asset changes every animation that reads it afterwards.
 */
using UnityEngine;
using DG.Tweening;

[CreateAssetMenu (fileName ="AnimationConstants", menuName ="GameConfigs/AnimationConstants")]
public class AnimationConstants:ScriptableObject
{
	/// <summary>
	/// Cached asset; stays null until the first Instance read, then is reused for every later read.
	/// </summary>
	private static AnimationConstants mInstance;
	//GENERAL
	public float ROTATION_DURATION = 0.2f;
	public float ROTATION_REPORT_DURATION = 0.05f;
	public float IMPOSSIBLE_MOVE_DURATION = 0.3f;
	//CONNECTION
	public float CONNECTION_ANIMATION_DURATION = 0.04f;
	public Ease CONNECTION_WIN_UP_EASING;
	public Ease CONNECTION_WIN_DOWN_EASING;
	public float CONNECTION_WIN_UP_WIDTH = 0.75f;
	public float CONNECTION_NORMAL_WIDTH = 0.3f;
	public float CONNECTION_WIN_REPORTED_DURATION = 0.01f;
	//WIN PREANIMATION
	public float PRE_WIN_DURATION = 10.0f;
	public float PRE_WIN_ANIMATION_SPEED_INIT = 4.0f;
	public float PRE_WIN_ANIMATION_SPEED = 10.0f;
	public Ease PRE_WIN_ANIMATION_SPEED_EASING;
	public float PRE_WIN_ANIMATION_AMPLITUDE_INIT = 0.1f;
	public float PRE_WIN_ANIMATION_AMPLITUDE = 0.3f;
	public Ease PRE_WIN_ANIMATION_AMPLITUDE_EASING;
	public float PRE_WIN_LEVEL_SIZE_FACTOR = 1.2f;
	public float PRE_WIN_LEVEL_SIZE_ANIMATION_BEFORE = 0.01f;
	public float PRE_WIN_LEVEL_SIZE_ANIMATION_TIME = 0.01f;
	public Ease PRE_WIN_LEVEL_SIZE_EASING;
	//WIN POSTANIMATION
	public float POST_WIN_DURATION;
	public float POST_WIN_LEVEL_SIZE_ANIMATION_TIME = 0.01f;
	public Ease POST_WIN_LEVEL_SIZE_EASING;
	/// <summary>
	/// Both flash values are target alphas for the background effect renderer: it fades to the
	/// pre-win value over PRE_WIN_DURATION, then is set to the post-win value.
	/// </summary>
	public float PRE_WIN_FLASH_ALHPA = 0.5f;
	public float POST_WIN_FLASH_ALPHA = 0.8f;
	//DEENERGIZE
	public float DEENERGIZE_DURATION = 0.3f;
	//TELEPORT
	public float TELEPORT_ANIMATION_DURATION = 2.0f;
	//STAR
	public float STAR_ENERGIZE_DURATION = 0.1f;
	public float STAR_DEENERGIZE_DURATION = 0.3f;
	public float STAR_ENERGIZE_HALO_DURATION = 0.5f;
	//DESTINATION
	public float DESTINATION_ENERGIZE_DURATION = 0.3f;
	public float DESTINATION_ENERGIZE_REPORTED_DURATION = 0.2f;
	public float DESTINATION_DEENERGIZE_DURATION = 0.45f;
	public float DESTINATION_ENERGIZE_HALO_FLASH_DURATION = 0.02f;
	public float DESTINATION_ENERGIZE_HALO_FADEOUT_DURATION = 0.4f;
	public float DESTINATION_WIN_SCALE = 5.0f;
	public float DESTINATION_WIN_ALPHA = 0.5f;
	//GLOW
	public float DESTINATION_GLOW_ENERGIZE_DURATION = 0.15f;
	public float DESTINATION_GLOW_DEENERGIZE_DURATION = 0.3f;
	//LINK
	public float LINK_ROTATION_DURATON = 15.0f;
	public float LINK_SCALE = 1.2f;
	public float LINK_BOUCE_UP_DURATION = 0.2f;
	public float LINK_BOUNCE_DOWN_DURATION = 0.2f;
	public Ease LINK_BOUNCE_UP_EASING;
	public Ease LINK_BOUNCE_DOWN_EASING;

	public float HINT_ANIMATION_DURATION = 1.0f;

	public float RESULT_WAIT_TIME = 3.0f;

	public static AnimationConstants Instance
	{
		get
		{
			if(mInstance!= null)
				return mInstance;

			// Indexing [0] throws if the load finds no AnimationConstants asset; if several are
			// found, whichever comes first in the returned array is used.
			mInstance = Resources.LoadAll<AnimationConstants>(string.Empty)[0];

			return mInstance;
		}
	}

}
