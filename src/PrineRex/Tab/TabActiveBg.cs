using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace PrineRex.Tab
{
	/// <summary>
	/// The highlight behind the selected tab toggle: it grows in to show and shrinks away to hide,
	/// and takes gameplayColor instead of its own colour while the Gameplay tab is shown.
	/// </summary>
	[RequireComponent(typeof(Image))]
	public class TabActiveBg : MonoBehaviour
	{
		[SerializeField] private Color gameplayColor = Color.white;

		private Color normalColor;

		private void Awake()
		{
			normalColor = GetComponent<Image>().color;
		}

		public void Show()
		{
			transform.DOKill();
			transform.DOScale(1f, 0.2f).SetEase(Ease.OutBack);
		}

		public void Hide()
		{
			transform.DOKill();
			transform.DOScale(0f, 0.2f);
		}

		public void SetGameplayMode(bool isGameplay)
		{
			GetComponent<Image>().color = isGameplay ? gameplayColor : normalColor;
		}
	}
}
