/*
 * Shows the player's currency on a tappable label and animates changes. Gains above a threshold
 * count up over time with a big-gain sound, other changes jump to the new value after a delay with
 * a scale punch, and any decrease plays a spend sound. The Currency property keeps the stored
 * value and the label text in step.
 */
using DG.Tweening;
using PrineRex.Audio;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
	public class CurrencyView : TapButton
	{
		public const int DIFF_THRESHOLD = 20;

		[SerializeField] private Text currencyText;
		[SerializeField] private float animationLength;
		[SerializeField] private float animationDelay;

		[Inject] private AudioClipsConfig audioClipsConfig;
		[Inject] private AudioPlayerModel audioPlayerModel;

		public bool gameplay;

		private int currency;
		private Tweener currencyTween;

		private int Currency
		{
			get { return currency; }
			set
			{
				currency = value;
				currencyText.text = currency.ToString();
			}
		}

		public void SetCurrency(int currency, bool animate = true)
		{
			// this.currency is the value last written by the tween setter, so while a count is
			// still running, diff is measured from the partly counted value.
			var diff = currency - this.currency;
			var delay = animate ? animationDelay : 0f;

			// E.g. going from 100 to 130 gives diff 30, which counts up; going to 115 gives diff
			// 15, which jumps and punches.
			animate = animate && diff > DIFF_THRESHOLD;

			if (diff < 0)
			{
				audioPlayerModel.PlaySfx(audioClipsConfig.currencySpent);
			}
			else if (animate)
			{
				audioPlayerModel.PlaySfx(audioClipsConfig.currencyGainBig);
			}

			// With a duration of 0, the label jumps to the target after the delay. An earlier count
			// still running is stopped, so the label ends on the latest target.
			currencyTween?.Kill();
			currencyTween = DOTween.To(() => Currency, x => Currency = x, currency, animate ? animationLength : 0)
				.SetDelay(delay);

			if (!animate)
			{
				transform.DOPunchScale(0.15f * Vector3.one, 0.2f).SetDelay(delay);
			}
		}

		public override bool Interactable
		{
			// Without a CanvasGroup the button reports itself interactable and ignores sets.
			get { return CanvasGroup == null || CanvasGroup.interactable; }
			set { if (CanvasGroup != null) CanvasGroup.interactable = value; }
		}
	}
}
