/*
 * A boss that, when initialized, spawns 4 to 7 random fly-role troops of the current stage as
 * sub-troops. They are placed lane by lane, 4 to 8.5 units to its right and 11 units above each
 * lane. PrepareBossPower splits the boss power across them. The destroying state bursts the
 * sub-troops, and the death state or OnDestroy removes them.
 */
using System.Collections.Generic;
using UnityEngine;
using  UltimateTowerDefense;
using System.Linq;

public class BossUnderConstructB : Boss
{
	private Transform troopParentTransform;

	public BossUnderConstructB()
	{
	}

	// MARK:Override Methods

	public List<Troop> BossSubTroops { get; private set; }

	public override void Initialize()
	{
        base.Initialize();
        // The sub-troops are created last; PrepareBossPower divides by their count, so it must run
        // after this.
        InitializeState(ePawnState.Battle_Idle);
        initSubTroops();
	}

	public override void InitializeFSMStates()
	{
		StateList.Add(ePawnState.Battle_Spawn, new WreckStateBattle_Spawn(this));
		StateList.Add(ePawnState.Battle_Idle, new WreckStateBattle_Idle(this));
		StateList.Add(ePawnState.Battle_Destroying, new BossStateBattle_UnderConstructB_Destroying(this));
		StateList.Add(ePawnState.Battle_Death, new BossStateBattle_UnderConstructB_Death(this));
	}

	// MARK:Init Subs

	private void initSubTroops()
	{
		troopParentTransform = GameHost.Bind.Battle.TroopsParent;
		BossSubTroops = new List<Troop>();

		// The current stage needs at least one fly troop ID, because one is picked by index for
		// each sub-troop.
		List<int> flyTroopIDList = IDFinder.FindCurrentStageTroopIDsByRole(eTroopRole.Fly);
		int subTroopCreateCount = getRandomSubTroopCreateCount();
		int laneIndex = 0;
		for (int i = 0; i < subTroopCreateCount; i++)
		{
			int flyTroopID = getRandomFlyTroopID(flyTroopIDList);
			Troop subTroop = createSubTroop(flyTroopID, laneIndex);
			setSubTroopPos(subTroop, laneIndex);

			BossSubTroops.Add(subTroop);
			laneIndex = updateLaneIndex(laneIndex);
		}
	}

	private int getRandomSubTroopCreateCount()
	{
		return UnityEngine.Random.Range(4, 8);
	}

	private int getRandomFlyTroopID(List<int> flyTroopIDs)
	{
		int randomIndex = UnityEngine.Random.Range(0, flyTroopIDs.Count);
		int flyTroopID = flyTroopIDs[randomIndex];

		return flyTroopID;
	}

	private Troop createSubTroop(int troopID, int laneIndex)
	{
		WreckStatus troopStat = GameHost.CreateWreckStatus(troopID);
		TroopDB troopDB = GameHost.GameDB.TroopDBDic[troopID];
		Troop subTroop = instantiateTroopObject(troopDB.Prefab, troopParentTransform);
		subTroop.InitializeWholeInfo(troopStat, troopDB, laneIndex);

		return subTroop;
	}

	private Troop instantiateTroopObject(GameObject prefab, Transform parent)
	{
		GameObject troopObj = GameObjectCreator.Instantiate(prefab, Vector3.zero, parent);
		Troop sourceTroopComponent = troopObj.AddComponent<Troop>();

		return sourceTroopComponent;
	}

	private void setSubTroopPos(Troop sourceTroop, int laneIndex)
	{
		Vector3 parentPos = transform.position;
		float posXOffset = 4f;

		Vector3 subTroopPos = sourceTroop.transform.position;
		subTroopPos.x = parentPos.x + posXOffset + UnityEngine.Random.Range(0f, 4.5f);
        
		subTroopPos.y = GameHost.BattleLaneHandler[laneIndex].y + 11f;
		sourceTroop.transform.position = subTroopPos;
	}

	private int updateLaneIndex(int laneIndex)
	{
		laneIndex++;
		// Lanes cycle from 0 to TOTAL_LANE_NUM - 1; for example, with 3 lanes, 5 sub-troops land
		// on lanes 0, 1, 2, 0, 1.
		if (laneIndex >= GameHost.BattleLaneHandler.TOTAL_LANE_NUM)
		{
			laneIndex = 0;
		}

		return laneIndex;
	}

	// MARK:Public Methods

	public override void PrepareBossPower()
	{
		// AttackDelay is set to 1, so each share is power divided by the count; for example, 700
		// over 7 sub-troops gives 100.
		AttackDelay = 1;
		Stat.Power = GameHost.GameDB.GetBossPower();
		Stat.Power = (Stat.Power / BossSubTroops.Count) * AttackDelay;

		setEachSubTroopPower();
	}

	private void setEachSubTroopPower()
	{
		for (int i = 0; i < BossSubTroops.Count; i++)
		{
			// Share divided by hits per attack, times attack delay: for example, share 100 with 2
			// hits and a delay of 1.5 gives 75.
			float troopPower = Stat.Power / BossSubTroops[i].Attr.OneTimeAttackCount;
			troopPower = troopPower * BossSubTroops[i].Attr.AttackDelay;
			BossSubTroops[i].Stat.Power = troopPower;
		}
	}

	public void DestorySubTroops()
	{
		for (int i = 0; i < BossSubTroops.Count; i++)
		{
			Troop subTroop = BossSubTroops[i];
			// Deactivated first because Destroy takes effect at frame end; clearing the list
			// afterwards makes a second call, such as from OnDestroy, do nothing.
			subTroop.gameObject.SetActive(false);
			Destroy(subTroop.gameObject);
		}
		BossSubTroops.Clear();
	}

	private void OnDestroy()
	{
		DestorySubTroops();
	}

    // MARK:Support Debug

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        drawAttackRangeByGizmos();
    }
	
	private void drawAttackRangeByGizmos()
	{
        // The list is null before Initialize, and destroyed troops compare equal to null.
        if (BossSubTroops == null)
        {
            return;
        }

        for (int i = 0; i < BossSubTroops.Count; i++)
        {
            Troop subTroop = BossSubTroops[i];
            if (subTroop == null)
            {
                continue;
            }

            Vector3 start = subTroop.transform.position;
            start.x = start.x - subTroop.Attr.AttackRange;
            Vector3 end = new Vector3(subTroop.transform.position.x, start.y, start.z);
            Gizmos.DrawLine(start, end);
        }
	}
}
