/*
 * Fades a UI text in to 0.75 alpha and out to zero over 0.3 s. It activates its object before
 * showing and deactivates it once hidden.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GameplayTutorialText : MonoBehaviour
{
	[SerializeField]
	private Text text;

	private bool shown = false;
	private List<Color> colors;

	public void Show()
	{
		gameObject.SetActive(true);
		text.DOKill();
		text.DOFade(0.75f,0.3f);
	}

	public void Hide()
	{
		text.DOFade(0f,0.3f).OnComplete(() => gameObject.SetActive(false));
	}
}
