using UnityEngine;

/// <summary> 비스트에 붙는 원형 버프 FX 표시용 (스테이지가 바뀌면 제거됨) </summary>
public class FXCircleMarker : MonoBehaviour
{
}
