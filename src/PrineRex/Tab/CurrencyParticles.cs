using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;

namespace PrineRex.Tab
{
	/// <summary>
	/// The currency-gain effect: a particle burst, and a currency display above the windows that
	/// shows while a window covers the top bar.
	/// </summary>
	public class CurrencyParticles : TapView
	{
		[SerializeField] private ParticleSystem particles;
		[SerializeField] private CanvasGroup currency;

		protected override void Awake()
		{
			base.Awake();
			currency.alpha = 0;
		}

		public void Animate(bool anyWindowOpen, bool animateParticles)
		{
			if (animateParticles)
			{
				particles.Play();
			}

			if (anyWindowOpen)
			{
				currency.DOKill();
				currency.DOFade(1, 0.2f);
			}
		}

		public void HideCurrency(bool animate)
		{
			currency.DOKill();
			currency.DOFade(0, animate ? 0.2f : 0f);
		}
	}
}
