/*
 * Shows a Unity Ads video and pauses game time until the result callback restores it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
 
public class UnityAdsScript : MonoBehaviour {
    
    private void Awake(){
        Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
    }

    public void ShowRewardedAd()
    {
        // If the video placement is not ready, nothing is shown and time is not paused.
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("video", options);
            //広告を再生している間の時間進行を一時停止させる
            Time.timeScale = 0f;
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Every result, including Failed, ends by setting timeScale back to 1.
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
        //広告再生中に停止した動きを再開させる
        Time.timeScale = 1f;
    }
}
