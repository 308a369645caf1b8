/*
 * Carries the per-shot settings and callbacks that a projectile's move and perform behaviours
 * read. It also holds the owner, the live player, and the finish and death hooks that link the
 * projectile back to its pool.
 */
using UnityEngine;

public class ProjectileAttr
{
	public GameObject Owner;
	public ProjectilePlayer Player;
	public System.Action OnActFinish;
	public System.Action<ProjectilePlayer> OnProjectilePlayerDeath;

	public Vector3 TargetPosition;
	public Vector2 FireDir;			// 이동 방향
	public float LimitMagnitude;	// 한계 속도 
	public float Force;
	public float Spread;
	public float AffectAmount;
	public float AffectRange;
	public float AffectPeriod;
	public int AffectCount;
	public float AffectDelay;
	public float CriRatio;
	public float MoveDist;

	public RewardChance RewardChance;

	public ProjectileAttr()
	{
		Owner = null;
		Player = null;
		// Starts as a no-op delegate so callers can invoke it or append handlers with += without a
		// null check.
		OnActFinish = () => {return;};
		OnProjectilePlayerDeath = null;

		TargetPosition = Vector3.zero;
		FireDir = Vector2.zero;
		LimitMagnitude = 0;
		Force = 0;
		Spread = 0;
		AffectAmount = 0;
		AffectRange = 0;
		AffectPeriod = 0;
		AffectCount = 0;
		CriRatio = 0;
		MoveDist = 0;
		RewardChance = new RewardChance ();
	}

	/// <summary>
	/// Copies each field in turn; the two delegates are copied as they stand, so handlers already
	/// attached travel with the copy.
	/// </summary>
	public ProjectileAttr(ProjectileAttr attr)
	{
		Owner = attr.Owner;
		Player = attr.Player;
		OnActFinish = attr.OnActFinish;
		OnProjectilePlayerDeath = attr.OnProjectilePlayerDeath;

		TargetPosition = attr.TargetPosition;
		FireDir = attr.FireDir;
		LimitMagnitude = attr.LimitMagnitude;
		Force = attr.Force;
		Spread = attr.Spread;
		AffectAmount = attr.AffectAmount;
		AffectRange = attr.AffectRange;
		AffectPeriod = attr.AffectPeriod;
		AffectCount = attr.AffectCount;
		AffectDelay = attr.AffectDelay;
		CriRatio = attr.CriRatio;
		MoveDist = attr.MoveDist;
		RewardChance = attr.RewardChance;
	}
}
