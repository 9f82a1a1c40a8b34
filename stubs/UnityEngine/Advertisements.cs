// Stand-in for the Unity Ads service (UnityEngine.Advertisements): an ad is ready and ends
// Finished unless a test sets otherwise. No ad is shown.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;
		/// <summary>Placements shown, in order ("" for the default one).</summary>
		public static readonly List<string> shown = new List<string>();

		static Advertisement() => Host.Resets += () =>
		{
			ready = true;
			result = ShowResult.Finished;
			shown.Clear();
		};

		public static bool IsReady(string placement = null) => ready;

		public static void Show(string placement = null, ShowOptions options = null)
		{
			shown.Add(placement ?? "");
			options?.resultCallback?.Invoke(result);
		}
	}
}
