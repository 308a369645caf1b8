using UnityEngine;

/// <summary>
/// 첨가된 합성물로부터 상호작용 전달이 필요한 객체를 구분하기 위한 Tag용 Component.
/// </summary>
public class ContactorMarker : MonoBehaviour
{
}
