using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded video and puts its result into Global.StatusUnityAds: 1 finished, 2 skipped,
/// 3 failed.
/// </summary>
public class ShowUnityAds : MonoBehaviour {

	public void Show(string zone, bool pause)
	{
		ShowOptions options = new ShowOptions();
		options.pause = pause;
		options.resultCallback = HandleShowResult;
		Advertisement.Show(zone, options);
	}

	void HandleShowResult(ShowResult result)
	{
		if(result == ShowResult.Finished)
		Global.StatusUnityAds = 1;
		else if(result == ShowResult.Skipped)
		Global.StatusUnityAds = 2;
		else
		Global.StatusUnityAds = 3;
	}
}
