// A plain stand-in for the Unity Ads SDK, written for this project: no ad network is reached here, so
// every video answers Failed, unless a test's own call sets another answer.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public bool pause;
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>For tests only: the answer that the next videos give.</summary>
		public static ShowResult TestResult = ShowResult.Failed;

		public static void Show(string zoneId, ShowOptions options)
		{
			options.resultCallback(TestResult);
		}
	}
}
