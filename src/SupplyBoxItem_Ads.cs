/*
 * The ads supply box plays its open effects, marks the ads popup as open and asks whether to watch
 * a reward video for candy. Choosing yes blocks the UI, records the start time and requests the
 * video. The result callback dismisses the blocker, grants the reward or shows a failure popup,
 * clears the popup flag, and pushes running ad cooldowns later by the time the ad took. Choosing
 * cancel, or pressing back, adds one to the cancel count.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SupplyBoxItem_Ads : ISupplyBoxItem
{
    private Transform supplyBoxTrans;
    private long touchedItemAmount;
    
    private Action<eSFX_Priority, string, FXDestroySelf, Vector3> playOpenFXAndSFX;
    private string strSoundName;
    private FXDestroySelf openFX;

    /// <summary>
    /// Set in RequestAD and read in ReserveADTime to measure how long the ad took.
    /// </summary>
    private DateTime ADStartTime;
    private GameData gameDB;

    public void Initialize(SupplyBoxItemInfo _itemInfo)
    {
        touchedItemAmount = _itemInfo.TouchedItemGetAmount;
        supplyBoxTrans = _itemInfo.SupplyBoxTrans;
        strSoundName = _itemInfo.StrSoundName;
        openFX = _itemInfo.OpenFX;
        playOpenFXAndSFX = _itemInfo.PlayOpenFXAndSFX;
        gameDB = GameHost.GameDB;
    }

    public void ExecuteItem() 
    {
        playOpenFXAndSFX(eSFX_Priority.Normal, strSoundName, openFX, supplyBoxTrans.position);
        // The flag stays true until CancelAD, OnSuccessRewardAD or OnCompleteRewardAD clears it.
        gameDB.IsOpenedSupplyBoxAdsPopup = true;

        ShowADRewardPopup();
    }

    private void ShowADRewardPopup()
    {
        var lang = App.Instance.Lang;

        var popup = new UIWindowInfo()
        {
            Title = lang.Word(50780000),
            Content = lang.Word(50785001),
            ShowCandy = true,
            ResourceAmount = touchedItemAmount,

            // 왼쪽 버튼 = 취소 = CS, 광고삭감 적용
            LBActive = true,
            LBttnText = lang.Word(12),
            LBttnAction = () => 
            {
                App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_No", 0, false);
                CancelAD();
            },
            //가운데 버튼 = ㅇㅓㅂㅅㅇㅡㅁ
            MBActive = false,
            //오른쪽 버튼 = 확인 = 광고재생
            RBActive = true,
            RBttnText = lang.Word(50730000),
            RBttnAction = () => 
            {
                App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_Yes", 0, false);
                RequestAD();
            }
        };
        //취소 행동 - 강제로 취소버튼 실행
        popup.BackAction = () => {
            popup.LBttnAction();
        };
        //팝업 크기 변경
        popup.WidthSize = 150;
        popup.HeightSize = 120;

        App.Instance.UI.ShowPopupWindow(popup);
    }

    private void RequestAD()
    {
        // The blocker goes up before the request, and the first step of OnCompleteRewardAD takes
        // it down.
        App.Instance.UI.CallBlocker(true);
        ADStartTime = App.Instance.CurrentTime;
        App.Instance.ADs.ReqestShowRewardVideo(OnCompleteRewardAD);
    }

    private void OnCompleteRewardAD(ADServiceComponent.eRewardVideoResult result)
    {
        App.Instance.UI.DismissBlocker();
        

        switch (result)
        {

            case ADServiceComponent.eRewardVideoResult.UNKNOWN:
                GameHost.LobbyRuler.ShopADPart.ShowADFailPopup(50780000, 50780010, ()=> {
                    CancelAD();
                });
                break;
            case ADServiceComponent.eRewardVideoResult.FAIL_LOAD:
                GameHost.LobbyRuler.ShopADPart.ShowADFailPopup(50780000, 50780011, ()=> {
                    CancelAD();
                });
                break;
            // SOLD_OUT still grants the candy once its failure popup is closed, while UNKNOWN and
            // FAIL_LOAD count as a cancel. Any other result matches no case, so it shows nothing
            // and grants nothing.
            case ADServiceComponent.eRewardVideoResult.SOLD_OUT:
                GameHost.LobbyRuler.ShopADPart.ShowADFailPopup(50780000, 50780012, ()=> {
                    OnSuccessRewardAD();
                });
                break;

            case ADServiceComponent.eRewardVideoResult.PLAY_COMPLETE:
                OnSuccessRewardAD();
                break;
        }
        
        
        // The flag is cleared right away, even while a failure popup is still open; that popup's
        // callback clears it again later.
        gameDB.IsOpenedSupplyBoxAdsPopup = false;

        // Cooldowns are shifted for every result, including failures and cancels after loading.
        ReserveADTime();
    }

    private void OnSuccessRewardAD()
    {
        UserProperty.Candy.Value += touchedItemAmount;
        string strShow = string.Format(App.Instance.Lang.Word(50730010), touchedItemAmount);
        App.Instance.UI.ShowSplash(strShow, GameHost.Bind.CandySprite);
        App.Instance.Sound.Fx.Play(eSFXType.UI, "Lobby_BuyCandy", 0, false);

        // A successful reward resets the cancel count to zero.
        gameDB.SupplyBoxADCancelCount = 0;
        gameDB.IsOpenedSupplyBoxAdsPopup = false;
    }

    private void ReserveADTime()
    {
        // Example: if the ad took 35 seconds, each listed cooldown still running ends 35 seconds
        // later, and cooldowns that have already ended are left unchanged.
        var ADDuration = App.Instance.CurrentTime - ADStartTime;

        //초기화 할 쿨타임 리스트
        var reSetCoolTimeList = new List<eCoolTime>
        {
            eCoolTime.ADCandy,
            eCoolTime.ADSpeedBuff,
            eCoolTime.ADGoldBuff,
            eCoolTime.ADRecovery
        };

        //쿨타임 초기화 작업
        foreach (var v in reSetCoolTimeList)
        {
            if (UserProperty.IsUnderCoolTime(v))
            {
                UserProperty.CoolTimeFinishDic[v] = UserProperty.CoolTimeFinishDic[v] + ADDuration;
            }
        }

        //기다리는동안 속도버프 스택 쌓기
        UserProperty.AddBeastStackForTime(ADDuration);
    }

    private void CancelAD()
    {
        gameDB.SupplyBoxADCancelCount += 1;
        gameDB.IsOpenedSupplyBoxAdsPopup = false;
    }
}
