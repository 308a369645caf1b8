/*
 * Missile hit for a boss owner: it damages the closest beast in AffectRange around the projectile,
 * plays a hit sound, waits 0.2 s, shows pooled hit FX and finishes. ExtraExecutePerform is a path
 * with no damage that only shows the ground-hit FX and finishes.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotDamageToBeastsByBossGeneralMissile : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		Vector3 trgPos = attr.Player.transform.position;
		RangeXInfo rXinfo = RangeCreator.GetRangeX(eRangePivot.Center, trgPos.x, attr.AffectRange);
		Beast target = GameHost.BattleBeastGenerator.Finder.FindClosestBeast(rXinfo.StartX, rXinfo.EndX);

		if (target != null)
		{
			// 최종 데미지 조정
			{
				// If the owning boss is already being destroyed or dead, damage drops to 1; this
				// overwrites AffectAmount on the attr object itself.
				if (attr.Owner != null)
				{
					Boss bossInfo = attr.Owner.GetComponent<Boss>();

					if (bossInfo != null)
					{
						if ((bossInfo.CurrentState == ePawnState.Battle_Destroying) || 
							(bossInfo.CurrentState == ePawnState.Battle_Death))
						{
							attr.AffectAmount = 1.0f;
						}
					}
				}

				App.Instance.Sound.Fx.Play (eSFX_Priority.Low, "Boss_1000_rocket_hit");					
			}

			GameHost.SendDamageToBeast (target, attr.AffectAmount, trgPos);
			yield return new WaitForSeconds (0.2f);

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

	public override IEnumerator ExtraExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		// No search or damage here; the effect is shown at the projectile's current position.
		playGroundHitFX(attr);
		attr.OnActFinish ();
		attr.OnActFinish = () => {return;};

		yield break;
	}

	private void playGroundHitFX(ProjectileAttr attr)
	{
		Vector3 trgPos = attr.Player.transform.position;
		GameHost.TroopMissileHitFXPool.PopObj (trgPos);
	}
}
