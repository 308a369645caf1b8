/*
 * Drives the forward and backward stage-jump buttons. Initialize subscribes both buttons, and each
 * click asks the stage changer to jump, first asking for confirmation in a popup while a
 * time-attack record is running. CheckMovableStage shows the whole selector only once the highest
 * cleared stage reaches 600, and shows the forward button only when all stages are cleared.
 */
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

public class UIStageSelector : MonoBehaviour
{
	public GameObject m_kRootForwardObject;

	public Button m_kForwardButton;
	public Button m_kBackwardButton;

	private UITimeAttack m_kUITimerAttack;
	private long ACTIVE_CLEAR_STAGE = 600;

	public void Initialize()
	{
		m_kUITimerAttack = GameHost.Bind.Battle.TimeAttack;
		// The forward button's parent is the object that gets toggled, and this overwrites any
		// value set in the inspector.
		m_kRootForwardObject = m_kForwardButton.transform.parent.gameObject;

		m_kForwardButton.onClick.AsObservable().Subscribe(_ => { TryMoveStage(eBattleStageState.JumpForward); });
		m_kBackwardButton.onClick.AsObservable().Subscribe(_ => { TryMoveStage(eBattleStageState.JumpBackward); });
	}

	private void TryMoveStage(eBattleStageState eState)
	{
		if (m_kUITimerAttack.IsRecording)
		{
			m_kUITimerAttack.TimeAttackAlertExecutor.ShowPopupStageMove(() => {
				GameHost.StageChanger.CheckStageChange(eState, 0.0f);
			}, m_kUITimerAttack.ActiveMinStage, m_kUITimerAttack.ActiveMaxStage);
		}
		else
		{
			GameHost.StageChanger.CheckStageChange(eState, 0.0f);
		}
	}

	public void CheckMovableStage()
	{
		bool isActive = (UserProperty.MaxClearStage.Value >= ACTIVE_CLEAR_STAGE);

		if (gameObject.activeSelf != isActive)
			gameObject.SetActive(isActive);

		if (!isActive)
			return;

		CheckMovableForwardStage();
	}

	private void CheckMovableForwardStage()
	{
		bool isActive = (UserProperty.ClearAllStage == 1) ? true : false;

		if (m_kRootForwardObject.activeSelf != isActive)
			m_kRootForwardObject.SetActive(isActive);
	}
}
