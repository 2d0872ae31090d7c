// Stand-in for Unity Ads (UnityEngine.Advertisements): it shows no ad. Once initialized every placement is
// ready, and Show reports a finished ad unless a test asks for another result through nextResult.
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
		static bool initialized;
		public static ShowResult nextResult = ShowResult.Finished;

		public static void Initialize(string gameId) => initialized = true;
		public static bool IsReady(string placementId) => initialized;

		public static void Show(string placementId, ShowOptions showOptions)
		{
			Debug.Log("Unity Ads: " + placementId + " " + nextResult);
			showOptions.resultCallback?.Invoke(nextResult);
		}
	}
}
