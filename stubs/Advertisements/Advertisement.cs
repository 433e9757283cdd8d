// Stand-in for Unity's ads SDK: ready unless a test clears Advertisement.ready, and a shown ad plays nothing and reports it was watched to the end, or the result a test sets.
using System;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId = null)
		{
			return ready;
		}

		public static void Show()
		{
		}

		public static void Show(string placementId, ShowOptions options)
		{
			options.resultCallback(result);
		}
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public enum ShowResult { Finished, Skipped, Failed }
}
