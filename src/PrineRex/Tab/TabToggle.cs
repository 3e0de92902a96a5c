/*
 * A tab bar button that animates between an active and an inactive look, with a separate gameplay
 * style that keeps the title hidden and tints the icon white. SetActive and SetGameplayMode change
 * state and then call Refresh. Refresh replaces any running tween sequence with a new one built by
 * AnimateActive or AnimateInactive. SetColors supplies the normal and active colors.
 */
using System.Collections;
using DG.Tweening;
using PrineRex.Strange;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
	public class TabToggle : TapButton
	{
		public TabType tabType;
		
		[SerializeField] private Image icon;
		[SerializeField] private TabActiveBg activeBg;
		[SerializeField] private Text title;

		private bool isActive;
		private bool isGameplay;

		private Color normalColor;
		private Color activeColor;

		private Sequence sequence;

		protected override void Awake()
		{
			base.Awake();
			
			// These start collapsed, so the first active refresh scales them in.
			activeBg.transform.localScale = Vector3.zero;
			title.transform.localScale = Vector3.zero;
		}

		public void SetColors(Color normalColor, Color activeColor)
		{
			this.normalColor = normalColor;
			this.activeColor = activeColor;

			title.color = activeColor;
			
			Refresh();
		}

		public void SetGameplayMode(bool isGameplay)
		{
			// Cancels any pending mode switch so the latest call wins.
			StopAllCoroutines();
			StartCoroutine(SetGameplayModeCor(isGameplay));
		}

		private IEnumerator SetGameplayModeCor(bool isGameplay)
		{
			if (isGameplay)
			{
				// Entering gameplay mode is deferred through a zero-second wait, while leaving it
				// applies at once.
				yield return new WaitForSeconds(0f);
			}
			
			if (this.isGameplay != isGameplay)
			{
				this.isGameplay = isGameplay;
				
				activeBg.SetGameplayMode(isGameplay);
				Refresh();
			}
		}

		public void SetActive(bool active)
		{
			if (isActive == active)
			{
				return;
			}
			
			isActive = active;
			
			Refresh();
		}

		private void Refresh()
		{
			if (isActive)
			{
				AnimateActive();
			}
			else
			{
				AnimateInactive();
			}
		}

		private void AnimateActive()
		{
			// Killing the old sequence stops tweens still moving the same targets toward earlier
			// values.
			ResetSequence();
			
			activeBg.Show();

			sequence.Join(title.transform.DOScale(isGameplay ? 0f : 1f, 0.2f).SetEase(Ease.OutBack));
			sequence.Join(icon.transform.DOLocalMoveY(isGameplay ? 0f : 80f, 0.2f).SetEase(Ease.OutBack));
			sequence.Join(icon.DOColor(isGameplay ? Color.white : activeColor, 0.2f));
		}

		private void AnimateInactive()
		{
			ResetSequence();
			
			activeBg.Hide();
			
			sequence.Join(title.transform.DOScale(0f, 0.2f));
			sequence.Join(icon.transform.DOLocalMoveY(0f, 0.2f));
			sequence.Join(icon.DOColor(isGameplay ? new Color(1, 1, 1, 0.7f) : normalColor, 0.2f));
		}

		private void ResetSequence()
		{
			if (sequence != null)
			{
				sequence.Kill();
				sequence = null;
			}
			
			sequence = DOTween.Sequence();
		}
	}
}
