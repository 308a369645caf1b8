using UnityEngine;

public class BeastStatusDB
{
    public eBeastRole       Role; // 종족 (T: 탱커, C: 근거리, L: 원거리, F: 비행)
    public int              Grade; // 등급
    public int              UnionableStage; // 유니온 가능 스테이지
    /// <summary>
    /// Fixed at 2501 entries, so valid indexes run from 0 to 2500.
    /// </summary>
    public float[]          MaxStaminaTable = new float[2501]; // 최대 스테미너 테이블
    public float            MoveSpeed;
    public float            BasePower; // 공격력
    public float            PowerPerLv; // 레벨당 공격력 증가량
    public long             LvUpGoldSeedCost; // 레벨 업 비용(Gold) 시드값
    public float            StaminaPerLv;  // 레벨당 스테미나 증가량
    public float            BaseRecover;    // 회복력
    public uint             LevelUpExpSeed; // 레벨 업 경험치 시드값    
    public float            AfterAttack; // 공격 간격
    public float            CriChance; // 크리 확률
    public float            LootChance; // 조각할 확률
    public int              UnionCost; // 유니온 비용
    public int              FirstUnionReward; // 최초 유니온 시 보상
    public int              LvRewardSeed; // 첫 레벨 보상 시드값
    public GameObject       BattlePrefab; // 전투용 프리팹 (배틀 맵에서는 이것으로 대체)

    /// <summary>
    /// Maps a one-letter role code, ignoring case. Any other letter leaves Role as it was.
    /// </summary>
    public void SetRole(string initial)
    {
        initial = initial.ToUpper();

        if (initial == "T")
            Role = eBeastRole.Tank;
        else if (initial == "C")
            Role = eBeastRole.Close;
        else if (initial == "L")
            Role = eBeastRole.Long;
        else if (initial == "F")
            Role = eBeastRole.Fly;
    }
}
