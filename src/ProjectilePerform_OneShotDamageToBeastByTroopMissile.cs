/*
 * Damages the closest beast in an AffectRange span centred on the projectile, waits half a second,
 * then shows the hit effect from the troop-missile FX pool rather than from a prefab, and
 * finishes; with no target it finishes immediately.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageToBeastByTroopMissile : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		Vector3 trgPos = attr.Player.transform.position;
		RangeXInfo rXinfo = RangeCreator.GetRangeX(eRangePivot.Center, trgPos.x, attr.AffectRange);
		Beast target = GameHost.BattleBeastGenerator.Finder.FindClosestBeast(rXinfo.StartX, rXinfo.EndX);

		if (target != null)
		{
			GameHost.SendDamageToBeast (target, attr.AffectAmount, trgPos);
			yield return new WaitForSeconds (0.5f);

			GameHost.TroopMissileHitFXPool.PopObj (trgPos);
			attr.OnActFinish ();
			attr.OnActFinish = () => {return;};
		}
		else
		{
			attr.OnActFinish ();
			attr.OnActFinish = () => {return;};
		}
	}
}
