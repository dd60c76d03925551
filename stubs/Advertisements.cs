// Stand-in for the Unity Ads service (UnityEngine.Advertisements), which is not rebuilt: it shows no ad,
// logs each one and reports it as watched to the end, unless a test sets another outcome.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static ShowResult outcome = ShowResult.Finished;

		public static void Show (string placementId, ShowOptions showOptions = null)
		{
			Debug.Log ("ad: " + placementId + " " + outcome);
			showOptions?.resultCallback?.Invoke (outcome);
		}
	}
}
