/*
 * Exposes the ad unit identifiers from ADServiceProjectSetting and couples game pausing with
 * sound. SetGameStatePause zeroes both sound channels before it asks the app to pause.
 * SetGameStateResume resumes first and then restores the volumes from the player's stored
 * settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

public class ADService : MonoBehaviour
{
    private bool isProcessAD = false;
    
    /// <summary>
    /// Each ID property reads a static member of ADServiceProjectSetting, so the value is the same
    /// for every ADService instance and needs no config instance.
    /// </summary>
    public string AppID
    {
        get { return ADServiceProjectSetting.APP_ID; }
    }
    public string BannerID
    {
        get { return ADServiceProjectSetting.BANNER_ID; }
    }
    public string InterstitialID
    {
        get { return ADServiceProjectSetting.INTERSTITIAL_ID; }
    }
    public string RewardVideoID
    {
        get { return ADServiceProjectSetting.REWARDVIDEO_ID; }
    }

    private ADServiceRewardVideo rewardVideoService = new ADServiceRewardVideo();
    private ADServiceProjectSetting config = new ADServiceProjectSetting();

    public void InitializeRewardVideo()
    {
		
    }
	
    public void ReqestShowRewardVideo(Action<ADServiceComponent.eRewardVideoResult> onComplete)
    {
		
    }
	
    public IEnumerator PlayRewardVideo(Action<ADServiceComponent.eRewardVideoResult> onComplete)
    {
    	yield break;
    }
	
    public void PreorderRewardVideo(float delay)
    {
		
    }
    private void RequestRewardVideo()
    {
		
    }
	
    private void OnApplicationPause(bool pauseStatus)
    {

    }
    public void SetGameStatePause()
    {
        App.Instance.Sound.Fx.Volumn = 0;
        App.Instance.Sound.Bgm.Volumn = 0;
        App.Instance.RequestPauseGame();
    }
    public void SetGameStateResume()
    {
        App.Instance.RequestResumeGame();
        // Volumes come back from UserProperty.SFX and UserProperty.BGM, not from values captured
        // at pause time, so the stored settings replace any volume set while paused.
        App.Instance.Sound.Fx.Volumn = UserProperty.SFX;
        App.Instance.Sound.Bgm.Volumn = UserProperty.BGM;
    }
}
