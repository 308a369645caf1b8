using UnityEngine;

/// <summary> 공격속도 버프 원형 FX 표시용 (스킬이 끝나면 제거됨) </summary>
public class FXCircleByAttackSpeedUpMaker : MonoBehaviour
{
}
