/*
 * Keeps five beast spawn lanes, each with a fixed world position and a taken flag in one
 * dictionary. Initialize must run first, since the indexer and RequestEmptyLane read the lanes it
 * builds. RequestEmptyLane only picks a lane, UpdateUsedLaneInfo sets its flag, and
 * ListenToStageChangeEvent frees every lane while keeping the positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using BrameTix;

public class BattleLaneHandler
{
    /// <summary> 초기화시 최대 차트 라인 수 == 5 (인덱스 번호 기준 0, 1, 2, 3, 4) </summary>
    public readonly int TOTAL_LANE_NUM = 5;

    /// <summary>
    /// Maps each lane to whether it is taken; null until Initialize.
    /// </summary>
    private Dictionary<LaneInfo, bool> activeLaneInfos = null;

    /// <summary> 차트라인 번호를 이용해서 생성될 비스트의 기상위치를 구함 </summary>
    public Vector3 this[int laneNum]
    {
        get
        {
            if (null == this.activeLaneInfos) { return Vector3.zero; }
            LaneInfo info = this.activeLaneInfos.Keys.FirstOrDefault(key => key.LaneNumber == laneNum);
            return info.LanePos;
        }
    }

    public void Initialize()
    {
        if (null != this.activeLaneInfos) { this.activeLaneInfos.Clear(); }
        this.activeLaneInfos = new Dictionary<LaneInfo, bool>(TOTAL_LANE_NUM);

        // The band starts 1.2 above the lobby top and spans 2.34 upward, so a top at y 0 gives a
        // band from 1.2 to 3.54.
        float laneStartY = GameHost.Bind.Lobby.LobbyTop.position.y;
        const float TMP_ADD_Y_AXIS_INDENT = 1.2f;
        laneStartY += TMP_ADD_Y_AXIS_INDENT;
        float laneEndY = laneStartY + 2.34f;
        this.generateLaneInfos(laneStartY, laneEndY);
    }

    public void ListenToStageChangeEvent()
    {
        this.clearDispotionInfos();
    }

    public LaneInfo RequestEmptyLane()
    {
        int responseLaneNumber = -1;

        if (1 == UserProperty.BeastSlots.Count)
        {
            // With exactly one beast slot, Random.Range on ints excludes its upper bound, so lane
            // 2 or 3 is returned whatever the taken flags say.
            responseLaneNumber = UnityEngine.Random.Range(2, 4);
        }
        else
        {
            var kvInfos = this.activeLaneInfos.Where(kvLaneInfo => false == kvLaneInfo.Value).ToArray();
            int randIdx = UnityEngine.Random.Range(0, kvInfos.Length);
            responseLaneNumber = kvInfos[randIdx].Key.LaneNumber;
        }

        LaneInfo response = this.activeLaneInfos.Keys.FirstOrDefault(info => info.LaneNumber == responseLaneNumber);

        return response;
    }

    public void UpdateUsedLaneInfo(int laneNumber, bool isUsed)
    {
        LaneInfo res = this.activeLaneInfos.Keys.FirstOrDefault(info => info.LaneNumber == laneNumber);
        // An unknown lane number leaves every flag unchanged.
        if (null != res)
        {
            if (this.activeLaneInfos.ContainsKey(res) == true)
            {
                this.activeLaneInfos[res] = isUsed;
            }
        }
    }

    private void generateLaneInfos(float laneStartY, float laneEndY)
    {
        const float LANE_X_AXIS_INDENT = 7.3f;    // 배경의 사이즈가 뒤로 갈수록 가까워 보이기 때문에 라인의 시작점을 조정할때 사용됨
        float laneStartX = GameHost.GameScreen.BattleOffsetLeftBottom.x;
        laneStartX -= LANE_X_AXIS_INDENT;
        // Lanes are 2.34 / 5 = 0.468 apart, so a band starting at 1.2 puts them at 1.2, 1.668,
        // 2.136, 2.604 and 3.072, all on the same x.
        float lanePerDistY = (laneEndY - laneStartY) / this.TOTAL_LANE_NUM;

        for (int i = 0; i < this.TOTAL_LANE_NUM; ++i)
        {
            Vector3 pos = new Vector3(laneStartX, laneStartY, 0.0f);
            LaneInfo key = new LaneInfo(i, pos);
            if (true == this.activeLaneInfos.ContainsKey(key)) { continue; }
            this.activeLaneInfos.Add(key, false);
            laneStartY += lanePerDistY;
        }
    }

    private void clearDispotionInfos()
    {
        // Keys are copied first so values can be assigned while looping without using the live key
        // enumerator.
        var keys = this.activeLaneInfos.Keys.ToList();
        foreach (var key in keys)
        {
            this.activeLaneInfos[key] = false;
        }
    }
}
