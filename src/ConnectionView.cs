using DG.Tweening;
using PrineRex.Utils.Math;
using UnityEngine;

/// <summary>
/// One beam leaving a tile by one side. active means the current board wants it; IsVisible means
/// it is drawn. LevelView sets active at once and the sequencer shows or hides it later.
/// </summary>
public class ConnectionView : MonoBehaviour
{
	[SerializeField] private LaserRenderer laser;

	[HideInInspector] public int tileID = -1;
	[HideInInspector] public Point2D direction;
	[HideInInspector] public bool active;
	/// <summary>
	/// Beam length in tiles, set by LevelView when it places the beam.
	/// </summary>
	[HideInInspector] public float length;

	public bool IsVisible { get { return gameObject.activeSelf; } }

	public float Show(bool animate)
	{
		if (!active || IsVisible)
			return 0f;
		var constants = AnimationConstants.Instance;
		gameObject.SetActive(true);
		laser.Color = ColorConfigProvider.GetLaserColorConfig().laserColor;
		laser.Width = constants.CONNECTION_NORMAL_WIDTH;
		laser.transform.DOKill();
		if (!animate)
		{
			laser.Length = length;
			return 0f;
		}
		var duration = constants.CONNECTION_ANIMATION_DURATION * length;
		laser.Length = 0f;
		laser.transform.DOScaleY(length, duration).SetEase(Ease.Linear);
		return duration;
	}

	public float Hide()
	{
		if (active)
			return 0f;
		laser.transform.DOKill();
		gameObject.SetActive(false);
		return 0f;
	}

	/// <summary>
	/// Widens the beam through the pre-win time and narrows it back after.
	/// </summary>
	public float AnimateWin()
	{
		if (!IsVisible)
			return 0f;
		var constants = AnimationConstants.Instance;
		var t = laser.transform;
		t.DOKill(true);
		t.DOScale(new Vector3(constants.CONNECTION_WIN_UP_WIDTH, length, 1f), constants.PRE_WIN_DURATION).SetEase(constants.CONNECTION_WIN_UP_EASING);
		t.DOScale(new Vector3(constants.CONNECTION_NORMAL_WIDTH, length, 1f), constants.POST_WIN_DURATION)
			.SetDelay(constants.PRE_WIN_DURATION).SetEase(constants.CONNECTION_WIN_DOWN_EASING);
		return constants.CONNECTION_WIN_REPORTED_DURATION;
	}
}
