using UnityEngine;
using BrameTix;

/// <summary> 버프 비스트가 사망하면 깨지는 버프들을 여기서 관리함 </summary>
public class BattleBuffInfos
{
    /// <summary> 버프 비스트가 격침되면 rewind </summary>
    public bool IsOnOffensePowerUpWhole { get; set; } = false;

    /// <summary> 버프 비스트의 스킬 수치 </summary>
    public float OffensePowerUpWholeConstant { get; set; } = 0f;

    /// <summary> 버프 비스트가 격침되면 rewind </summary>
    public bool IsOnAttackGoldUpWhole { get; set; } = false;

    /// <summary> 버프 비스트의 스킬 수치 </summary>
    public float AttackGoldUpWholeConstant { get; set; } = 0f;
}
