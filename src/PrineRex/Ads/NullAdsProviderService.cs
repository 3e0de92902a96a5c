/*
 * Ad provider that shows nothing: every placement reports ready, and each show request logs a
 * message and returns true. At the end of the frame it then reports the placement as Finished
 * under provider ID "null".
 */
using System.Collections;
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.Events;
using PrineRex.Utils;
using PrineRex.Utils.Behaviours;
using PrineRex.Utils.Extensions;

namespace PrineRex.Ads
{
	[UsedImplicitly]
	public class NullAdsProviderService : IAdsProviderService
	{
		public string ProviderID => "null";
		public UnityAction<AdResultData> OnAdComplete { get; set; }

		public void Init() { }

		public bool IsAdReady(AdPlacement placement)
		{
			return true;
		}

		public bool TryShowAd(AdPlacement placement)
		{
			CoroutineManager.StartCoroutine(DispatchOnComplete(placement));
			Debug.LogFormat("[Ads] Fake ad shown. Placement: {0}.", placement);
			return true;
		}

		private IEnumerator DispatchOnComplete(AdPlacement placement)
		{
			// Waiting until the end of the frame means OnAdComplete listeners run after TryShowAd
			// has returned, not during the call.
			yield return new WaitForEndOfFrame();
			OnAdComplete.Dispatch(new AdResultData(placement, AdResult.Finished, ProviderID));
		}
	}
}
