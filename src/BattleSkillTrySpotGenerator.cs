/*
 * Computes the X positions on the battle line where the beast may try a skill, two per wreck, each
 * tagged with the skills it must not use there. Prepare reads the wrecks from the
 * BattleWreckGenerator in their list order and appends a far spot and then a near spot for each,
 * so the list alternates far, near, far, near. SkillTrySpotInfos hands out copies, so setting
 * IsChecked on them leaves the generator's list unchanged, although each copy shares its filter
 * list with the original. ListenToStageChangeEvent clears and rebuilds from whatever wrecks that
 * generator holds at that moment.
 */
using System.Collections.Generic;

public class SkillTrySpotInfo
{
    /// <summary>
    /// 비스트에 의해 사용된 여부
    /// </summary>
    public bool IsChecked;

    /// <summary>
    /// A new spot starts with an empty filter, so IsFiltered returns false for every skill until
    /// SetSkillFilter replaces it.
    /// </summary>
    public SkillTrySpotInfo(float posX, bool isChecked)
    {
        SpotPosX = posX;
        IsChecked = isChecked;
        SkillFilter = new List<eSkillType>();
    }

    /// <summary>
    /// Copies the position and flag but reuses the same SkillFilter list instance, so a change to
    /// that list shows through both objects.
    /// </summary>
    public SkillTrySpotInfo(SkillTrySpotInfo info)
    {
        SpotPosX = info.SpotPosX;
        IsChecked = info.IsChecked;
        SkillFilter = info.SkillFilter;
    }

    //적 행성의 X값
    public float SpotPosX { get; private set; }
    //비스트가 스킬 사용 가능 자리에 왔을 때 제외 해줘야 되는 스킬들
    public List<eSkillType> SkillFilter { get; private set; }


    /// <summary>
    /// Stores the list by reference; it must not be null, because IsFiltered calls Exists on it.
    /// </summary>
    public void SetSkillFilter(List<eSkillType> filter)
    {
        SkillFilter = filter;
    }

    /// <summary>
    /// 스킬을 사용하지 못하게 리스트에 포함되어 있는지 검사
    /// </summary>
    public bool IsFiltered(eSkillType targetSkillType)
    {
        // True when any entry in the filter equals the requested skill type.
        bool isContain = SkillFilter.Exists(skillType => skillType == targetSkillType);

        return isContain;
    }
}

/// <summary>
/// 비스트 스킬사용 포지션을 생성하는 클래스
/// </summary>
public class BattleSkillTrySpotGenerator
{
    /// <summary>
    /// Each call returns a fresh list of fresh copies, so callers can mark IsChecked without
    /// affecting the spots kept here.
    /// </summary>
    public List<SkillTrySpotInfo> SkillTrySpotInfos
    {
        get
        {
            List<SkillTrySpotInfo> copyList = new List<SkillTrySpotInfo>();
            for(int i = 0; i < skillTrySpotInfos.Count; ++i)
            {
                SkillTrySpotInfo info = skillTrySpotInfos[i];
                SkillTrySpotInfo copyInfo = new SkillTrySpotInfo(info);

                copyList.Add(copyInfo);
            }
            return copyList;
        }
    }

    private List<SkillTrySpotInfo> skillTrySpotInfos;
    private BattleWreckGenerator wreckGenerator;

    /// <summary>
    /// Offsets are added to the wreck's X; a wreck at x = 100 gives a far spot at 60 and a near
    /// spot at 82, both to the left of the wreck.
    /// </summary>
    private readonly float FAR_WRECK_OFFSET = -40f;
    private readonly float NEAR_WRECK_OFFSET = -18f;

    private enum eSkillTrySpotOrder
    {
        WreckFar,
        WreckNear
    }

    public void Initialize()
    {
        skillTrySpotInfos = new List<SkillTrySpotInfo>();
        wreckGenerator = GameHost.BattleWreckGenerator;
    }

    public void Prepare()
    {
        // The order of GenerateWrecks sets the order of the spots.
        List<Wreck> allWrecks = wreckGenerator.GenerateWrecks;

        for (int i = 0; i < allWrecks.Count; ++i)
        {
            // With 3 wrecks the list ends with 6 entries: far0, near0, far1, near1, far2, near2.
            setSkillTrySpotByWreckFarOrder(i, allWrecks.Count, allWrecks[i]);
            setSkillTrySpotByWreckNearOrder(i, allWrecks.Count, allWrecks[i]);
        }
    }

    public void ListenToStageChangeEvent()
    {
        // Without clearing, Prepare would append the new spots after the previous stage's spots.
        if(skillTrySpotInfos.Count != 0)
        {
            skillTrySpotInfos.Clear();
        }

        Prepare();
    }
    /// <summary>
    /// 적 행성 다가올때만 쓰는 Rush가 발차기만 쓰지않게 처리 차원에서 조정
    /// </summary>
    private void setSkillTrySpotByWreckFarOrder(int order, int genWreckCount, Wreck wreck)
    {
        SkillTrySpotInfo info = null;

        if (isFirstWreck(order))
        {
            // The first wreck's far spot is fixed at X = 5 instead of the wreck's X minus 40.
            info = new SkillTrySpotInfo(5f,false);
        }
        else
        {
            info = setSkillTrySpotInfo(wreck, FAR_WRECK_OFFSET);
        }

        List<eSkillType> filter = getSkillFilterByTrySpotPos(eSkillTrySpotOrder.WreckFar);

        info.SetSkillFilter(filter);
        skillTrySpotInfos.Add(info);
    }

    private void setSkillTrySpotByWreckNearOrder(int order, int genWreckCount, Wreck wreck)
    {
        SkillTrySpotInfo info = setSkillTrySpotInfo(wreck, NEAR_WRECK_OFFSET);
        List<eSkillType> filter = getSkillFilterByTrySpotPos(eSkillTrySpotOrder.WreckNear);

        info.SetSkillFilter(filter);
        skillTrySpotInfos.Add(info);
    }

    private SkillTrySpotInfo setSkillTrySpotInfo(Wreck wreck, float offsetX)
    {
        float wreckPosX = wreck.transform.position.x;
        float skillTrySpotX = wreckPosX + offsetX;

        SkillTrySpotInfo info = new SkillTrySpotInfo(skillTrySpotX, false);

        return info;
    }

    /// <summary>
    /// Each call builds a new list, so no two spots share a filter; the far spot blocks six skills
    /// and the near spot blocks three, including Rush and RushAttack.
    /// </summary>
    private List<eSkillType> getSkillFilterByTrySpotPos(eSkillTrySpotOrder spotOrder)
    {
        List<eSkillType> skillFilter = null;

        switch(spotOrder)
        {
            case eSkillTrySpotOrder.WreckFar:
                skillFilter = new List<eSkillType>()
                {
                    eSkillType.ElectricWave,
                    eSkillType.LaserBeam,
                    eSkillType.ThrowBolt,
                    eSkillType.ThrowRock,
                    eSkillType.PrickleDrop,
                    eSkillType.SlashMu,
                };
                break;
            case eSkillTrySpotOrder.WreckNear:
                skillFilter = new List<eSkillType>()
                {
                    eSkillType.Rush,
                    eSkillType.RushAttack,
                    eSkillType.EnergyWave
                };
                break;
        }

        return skillFilter;
    }

    private bool isFirstWreck(int order)
    {
        return order == 0;
    }

    private bool isLastWreck(int order, int wreckGenCount)
    {
        return order == (wreckGenCount - 1);
    }
}
