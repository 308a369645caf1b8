/*
 * Alternates two ending-bonus objects on a stopwatch: the text shows for 2.7 seconds, then the
 * content for 5 seconds, and so on. Initialize queues both steps, each of which shows its own
 * object and hides the other. OnTimer moves the finished step to the back of the queue, takes the
 * next one and restarts the watch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class UIEndingBonus : MonoBehaviour, ITimer
{
    public GameObject m_kBindEndingBounsTextGameOjbect;
    public GameObject m_kBindEndingBonusContentGameObject;

    private const float BONUS_TEXT_SHOWN_TIME = 2.7f;
    private const float BONUS_CONTENT_SHOWN_TIME = 5f;

    private float m_fCurrentTargetTime;
    private EndingBonusData m_kCurrentTargetEndingBonusShowData;
    private Queue<EndingBonusData> m_queueEndingBonusShowData = new Queue<EndingBonusData>();

    public event TimerEventHandler TimeAttackUpdater;
    public IAppWatch Watch { get; set; }

    public void Initialize()
    {
        m_kBindEndingBounsTextGameOjbect.SetActive(false);
        m_kBindEndingBonusContentGameObject.SetActive(false);

        EndingBonusData showBonusText = new EndingBonusData(m_kBindEndingBounsTextGameOjbect, m_kBindEndingBonusContentGameObject, BONUS_TEXT_SHOWN_TIME);
        EndingBonusData showBonusContent = new EndingBonusData(m_kBindEndingBonusContentGameObject, m_kBindEndingBounsTextGameOjbect, BONUS_CONTENT_SHOWN_TIME);

        m_queueEndingBonusShowData.Enqueue(showBonusText);
        m_queueEndingBonusShowData.Enqueue(showBonusContent);

        AppTimer.CreateStopWatch(this);
    }

    public void PlayEndingBonusUI()
    {
        if (Watch.state == eClockState.Stopped) return;

        m_kCurrentTargetEndingBonusShowData = m_queueEndingBonusShowData.Dequeue();
        Watch.Start();

        SetShowEndingBonusInfo();
    }

    public void OnTimer(float fCurrent, float fElapsed)
    {
        // For example, while the text step is active, once 2.7 seconds have elapsed the content
        // step takes over and the watch restarts from zero; after 5 more seconds the text returns.
        if (fElapsed >= m_fCurrentTargetTime)
        {
            m_queueEndingBonusShowData.Enqueue(m_kCurrentTargetEndingBonusShowData);

            m_kCurrentTargetEndingBonusShowData = m_queueEndingBonusShowData.Dequeue();
            Watch.Reset();
            Watch.Start();
            SetShowEndingBonusInfo();
        }
    }

    public void Destroy()
    {
        // After this the queue is null, so PlayEndingBonusUI and OnTimer must not run again.
        this.Watch.Expire();
        m_queueEndingBonusShowData.Clear();
        m_queueEndingBonusShowData = null;
    }

    private void SetShowEndingBonusInfo()
    {
        m_kCurrentTargetEndingBonusShowData.m_kActiveGameObject.SetActive(true);
        m_kCurrentTargetEndingBonusShowData.m_kInActiveGameObject.SetActive(false);
        m_fCurrentTargetTime = m_kCurrentTargetEndingBonusShowData.m_fActiveTime;
    }
}
