/*
 * Runs the lobby's automatic merge of two matching beasts. Initialze shows the widget only when
 * the AutoUnion level is above zero, and it wires the button to toggle
 * UserProperty.ActiveAutoUnion. AutoAction fills the Process bar over the LobbyStatusDic time,
 * then calls ExecuteAutoUnion and StartAuto again. ExecuteAutoUnion finds a pair, checks meat
 * unless it is an over-clock call, and requests the merge.
 */
using System.Collections;
using UnityEngine;

// ------------------------------------------------------------------
/// <summary>
/// 몬스터 자동 합체
/// </summary>
// ------------------------------------------------------------------
public class UIAutoUnion : UIAutoFunc
{
	private const float ticTime = 0.1f;

	// --------------------------------------------------------------
	public override void Initialze()
	{
		base.Initialze();

		var level = UserProperty.LobbyFuncLevel[eLobbyStatus.AutoUnion].Value;
		if (level > 0)
			StartAuto();
		else
			gameObject.SetActive(false);


		// 액티브 버튼이 눌렸을때..
		SetAutoState();
		ActiveButton.onClick.AddListener(() =>
		{
			UserProperty.ActiveAutoUnion = !UserProperty.ActiveAutoUnion;
			SetAutoState();
		});
	}

	public void SetAutoState()
	{
		if (UserProperty.ActiveAutoUnion) EnableAuto();
		else DisableAuto();
	}

	// --------------------------------------------------------------
	public override IEnumerator AutoAction()
	{
		var elap = 0.0f;
		var maxTime = GameHost.GameDB.LobbyStatusDic[eLobbyStatus.AutoUnion];
		Process.value = 0f;

		do
		{
			// Time advances only while the toggle is on, so turning it off holds the bar. maxTime
			// is re-read each tick; a value of 5 needs 50 ticks of 0.1 real seconds.
			if (UserProperty.ActiveAutoUnion)
				elap += ticTime;
			maxTime = GameHost.GameDB.LobbyStatusDic[eLobbyStatus.AutoUnion];
			var process = elap / maxTime;
			Process.value = process;

			while (App.Instance.IsPaused)
				yield return null;

			if (!UserProperty.ActiveAutoUnion)
				yield return null;
			else
				yield return new WaitForSecondsRealtime(ticTime);

		} while (elap < maxTime);
		ExecuteAutoUnion(true, false);

		elap = 0.0f;

		Process.value = 0;
		while (App.Instance.IsPaused)
			yield return null;
		// After a merge, the next cycle waits until the app is unpaused and the toggle is on.
		while (!UserProperty.ActiveAutoUnion)
			yield return null;
		StartAuto();
	}

	public void ExecuteAutoUnion(bool showWarning, bool isOverClock)
	{
		// 대상 찾기
		var spirits = FindUnionableSpirits();
		var isFind = true;
		if (spirits == null)
		{
			isFind = false;
			if (showWarning == true)
			{
				StateString.ChangeStringID(51300051);
				ShowStateText();
			}
		}
		else
		{
			// 시계가 아닌경우
			// 고기가 부족하면
			if (isOverClock == false 
				&& (GameHost.LobbyRuler.IsEnoughMeatUnion(spirits[0]) == false))
			{
				isFind = false;
				if (showWarning == true)
				{
					StateString.ChangeStringID(51300052);
					ShowStateText();
				}
			}
		}


		// 찾았으면 합체 
		if (isFind)
		{
			var p0 = spirits[0].transform.position;
			var p1 = spirits[1].transform.position;
			var result = Vector2.Lerp(p0, p1, 0.5f);

			// Each offset is (value − 0.5) × 6, so the merged beast lands up to 3 units from the
			// midpoint on each axis.
			result.x += (UnityEngine.Random.value - 0.5f) * 2f * 3f;
			result.y += (UnityEngine.Random.value - 0.5f) * 2f * 3f;
			GameHost.LobbyRuler.RequestUnion(spirits[0], spirits[1], result, false, !isOverClock);

			if (showWarning == true)
			{
				StateString.ChangeStringID(51300050);
				ShowStateText();
			}
		}
	}

	private BeastSpirit[] FindUnionableSpirits()
	{
		var beastID = GameHost.GameDB.DefaultNewBeastID;
		var beastMaxID = UserProperty.BeastKnownMaxID;
		BeastSpirit findSpirit = null;
		BeastSpirit sameSpirit = null;
		var ruler = GameHost.LobbyRuler;
		// Stops at the first ID with both an eligible beast and a partner found by FindSameSpirit;
		// findSpirit still holds that beast, so the pair keeps that order. Returns null when no
		// pair exists.
		while(sameSpirit == null && beastID <= beastMaxID)
		{
			findSpirit = GetAnySpirit(beastID);
			beastID = GetNextBeastID(beastID);

			if (findSpirit != null)
			{
				if (ruler.IsStageUnionableBeastGrade(findSpirit.ID) == true)
	                sameSpirit = ruler.FindSameSpirit(findSpirit, 50, false);
			}
		}

		if (sameSpirit == null)
			return null;
		else
			return new BeastSpirit[] { findSpirit, sameSpirit };
	}

	private BeastSpirit GetAnySpirit(int findID)
	{
		// 보유 비스트 목록
		var beasts = GameHost.LobbyRuler.Babies;
		// Picks the first beast that is unlocked, listed in BeastInLobby and has exactly findID.
		var spirit = beasts.Find(b =>
		{
			if (b.SelfData.IsLock == true) return false;
			if (UserProperty.BeastInLobby.Contains(b.SelfData) == false) return false;
			if (b.ID == findID) return true;
			return false;
		});
		return spirit;
	}

	private int GetNextBeastID(int current)
	{
		// IDs ending in 0 step by 1 and all others step by 9, so 10 goes to 11, then 20, 21, 30.
		if (current % 10 == 0)
			current++;
		else
			current += 9;
		return current;
	}
}
