/// <summary> 200 스테이지 구간을 첫 스테이지부터 마지막 스테이지까지 클리어한 시간을 기록 </summary>
public class BattleTimeAttackHandler : ITimer
{
    /// <summary>
    /// Kept in UserProperty.TimeAttackElapsedTime while no run is in progress; isRecording treats
    /// any non-negative value as a run being recorded.
    /// </summary>
    private const float NOT_RECORDING = -1f;
    private const float SECONDS_PER_MINUTE = 60f;

    public event TimerEventHandler TimeAttackUpdater;
    public IAppWatch Watch { get; set; }

    private UITimeAttack uiTimeAttack;
    /// <summary>
    /// Saved time the current watch started on top of, so a run that resumes from a stored value
    /// continues from it instead of restarting at zero.
    /// </summary>
    private float recordedTimeBeforeWatch;

    private bool isRecording { get { return UserProperty.TimeAttackElapsedTime >= 0f; } }
    private long minStage { get { return StageChangeInfo.GetPeriodFirstStage(UserProperty.CurrentStage.Value); } }
    /// <summary>
    /// Last stage of the current 200-stage period: on stage 350, minStage is 201 and maxStage is
    /// 201 + 200 - 1 = 400.
    /// </summary>
    private long maxStage { get { return minStage + StageChangeInfo.STAGE_JUMP_PERIOD - 1; } }

    public void Initialize()
    {
        uiTimeAttack = GameHost.Bind.Battle.TimeAttack;
        TimeAttackUpdater += uiTimeAttack.SetTimeAttackElapsedText;

        GameHost.StageChanger.OnWholeWreckDeathBraodcaster.Subscribe(ListenToStageChangeEvent);
        // Makes this handler the watch's owner; startWatch, finishRecord and cancelRecord all use
        // Watch, so Initialize must run before them.
        AppTimer.CreateStopWatch(this);
    }

    public void Prepare()
    {
        // A run left in progress resumes from its saved time; otherwise a new run starts only when
        // the player is on the period's first stage.
        if (isRecording)
        {
            startWatch();
            uiTimeAttack.ShowRecordStartUI(minStage, maxStage);
        }
        else if (UserProperty.CurrentStage.Value == minStage)
        {
            startRecord();
        }
    }

    public void ListenToStageChangeEvent(eStageChangeType stageChangeType)
    {
        switch (stageChangeType)
        {
            case eStageChangeType.BattleStart:
                if (!isRecording && UserProperty.CurrentStage.Value == minStage) startRecord();
                break;
            case eStageChangeType.Clear:
            case eStageChangeType.FirstTimeAllStageClear:
                // The run ends only when a stage is cleared while the current stage is the
                // period's last one.
                if (isRecording && UserProperty.CurrentStage.Value == maxStage) finishRecord();
                break;
            case eStageChangeType.None:
            case eStageChangeType.ClearFail:
                break;
            default:
                // Any other change type, such as a jump, cancels the run in progress.
                if (isRecording) cancelRecord();
                break;
        }
    }

    public void OnTimer(float current, float elapsed)
    {
        if (!isRecording) return;

        // The total is the saved starting time plus this watch's elapsed seconds, written back
        // every frame so the stored value stays current.
        UserProperty.TimeAttackElapsedTime = recordedTimeBeforeWatch + elapsed;
        if (TimeAttackUpdater != null) TimeAttackUpdater(current, UserProperty.TimeAttackElapsedTime);
    }

    private void startRecord()
    {
        UserProperty.TimeAttackElapsedTime = 0f;
        startWatch();
        uiTimeAttack.ShowRecordStartUI(minStage, maxStage);
    }

    private void finishRecord()
    {
        double resultTime = UserProperty.TimeAttackElapsedTime;
        // Zero-based period number, used as the time attack type: stages 201 to 400 give (201 - 1)
        // / 200 = 1.
        long periodIndex = (minStage - 1) / StageChangeInfo.STAGE_JUMP_PERIOD;

        Watch.Reset();
        UserProperty.TimeAttackElapsedTime = NOT_RECORDING;
        // Shown in minutes: 90 seconds is shown as 1.5.
        uiTimeAttack.ShowRecordFinishUI(minStage, maxStage, resultTime / SECONDS_PER_MINUTE);
        App.Instance.GameService.SubmitTimeAttackRecord((eTimeAttackType)periodIndex, resultTime);
    }

    private void cancelRecord()
    {
        Watch.Reset();
        UserProperty.TimeAttackElapsedTime = NOT_RECORDING;
        uiTimeAttack.ShowRecordCancelUI();
    }

    private void startWatch()
    {
        // The watch is reset before Start so that its elapsed time counts from zero on top of the
        // saved value.
        recordedTimeBeforeWatch = UserProperty.TimeAttackElapsedTime;
        Watch.Reset();
        Watch.Start();
    }
}
