using UnityEngine;


/// <summary>
/// Empty receivers for animation events, so events fired by the boss clips find a method and have
/// no effect.
/// </summary>
public class UIBossLibraryModelPivot : MonoBehaviour
{
    /// <summary>
    /// 근접 공격 타격 이벤트
    /// </summary>
	public void Attack1HitEvent ()
	{
	}

    /// <summary>
    /// SMG 공격 타격 이벤트
    /// </summary>
	public void Attack2HitEvent()
	{
	}

    /// <summary>
    /// 사이드 발사
    /// </summary>
	public void FireMainArmament1 ()
	{
	}

    /// <summary>
    /// 정면 발사
    /// </summary>
	public void FireMainArmament2()
	{
	}

    /// <summary>
    /// 더블 발사
    /// </summary>
	public void FireMainArmament3()
	{
	}

    /// <summary>
    /// 미사일 발사
    /// </summary>
	public void FireMissile ()
	{
	}

}
