/*
 * Shows the time-attack record state: an icon and elapsed-time text that appear while a record
 * runs, plus the active stage range that the popups and UIStageSelector read. Start, cancel and
 * finish each toggle the icon, set or zero the range, show a splash and set IsRecording. Clicking
 * the icon shows the help popup for the current range.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UniRx;

public class UITimeAttack : MonoBehaviour
{
    public Button     TimeAttackIconBtn;
    public Text       TimeAttackElapsedTime;
    public UIStageSelectorPopup   TimeAttackAlertExecutor { get { return timeAttackAlertExecutor; } }

    private UIStageSelectorPopup timeAttackAlertExecutor;

    private long activeMinStage;
    private long activeMaxStage;

    public long ActiveMinStage { get { return activeMinStage; } }
    public long ActiveMaxStage { get { return activeMaxStage; } }
    public bool IsRecording { get; private set; }

    private const int PER_HOUR = 3600;
    private const string MINUTE_FORMAT = "{0:D2}:{1:D2}";

    void Awake()
    {
        Initialize();
    }
    public void Initialize()
    {
        timeAttackAlertExecutor = new UIStageSelectorPopup();

        var pressEvent = new Button.ButtonClickedEvent();
        pressEvent.AddListener(onClickTimeAttackIcon);
        // Replacing the whole click event drops any listeners set in the inspector.
        TimeAttackIconBtn.onClick = pressEvent;

        setActiveIcon(false);
    }

    private void onClickTimeAttackIcon()
    {
        TimeAttackAlertExecutor.ShowPopupRecordHelp(activeMinStage, activeMaxStage);
    }

    public void ShowRecordStartUI(long minStage, long maxStage)
    {
        setActiveIcon(true);
        setAcitveStageNumber(minStage, maxStage);
        TimeAttackAlertExecutor.ShowSplashOnStartRecord(minStage, maxStage);
        IsRecording = true;
    }

    public void ShowRecordCancelUI()
    {
        setActiveIcon(false);
        setAcitveStageNumber(0L, 0L);
        TimeAttackAlertExecutor.ShowSplashOnBreakRecord();
        IsRecording = false;
    }

    public void ShowRecordFinishUI(long minStage, long maxStage, double resultRecord)
    {
        setActiveIcon(false);
        TimeAttackAlertExecutor.ShowSplashOnFinishRecord(minStage, maxStage, resultRecord);
        setAcitveStageNumber(0L, 0L);
        IsRecording = false;
    }

    public void SetTimeAttackElapsedText(float fCurrent, float fElapsed)
    {
        // Keeps whole seconds. Under an hour the text is mm:ss, e.g. 125.7 becomes 125 and
        // "02:05". From 3600 on, TimeSpan's default form is used, like "01:00:00".
        fElapsed = Mathf.Floor(fElapsed);
        var timeSpan = TimeSpan.FromSeconds(fElapsed);
        TimeAttackElapsedTime.text = fElapsed >= PER_HOUR ? timeSpan.ToString() : string.Format(MINUTE_FORMAT, timeSpan.Minutes, timeSpan.Seconds);
    }

    private void setActiveIcon(bool isActive)
    {
        GameObject go = TimeAttackIconBtn.gameObject;
        // Returns early when already in that state, so the text object is only toggled together
        // with the icon.
        if (go.activeSelf == isActive)
            return;

        go.SetActive(isActive);

        go = TimeAttackElapsedTime.gameObject;
        go.SetActive(isActive);
    }

    private void setAcitveStageNumber(long minStage, long maxStage)
    {
        activeMinStage = minStage;
        activeMaxStage = maxStage;
    }

}
