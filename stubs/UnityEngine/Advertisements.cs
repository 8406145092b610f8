// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network; a video reports Failed unless a test sets another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		static ShowResult next = ShowResult.Failed;

		static Advertisement()
		{
			EngineHost.ResetHooks += () => next = ShowResult.Failed;
		}

		// Reports the result at once.
		public static void Show(string placementId, ShowOptions showOptions)
		{
			ShowResult result = next;
			next = ShowResult.Failed;
			if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
		}

		// Test hook: the result the next Show reports.
		public static void SetResultForTest(ShowResult result) { next = result; }
	}
}
