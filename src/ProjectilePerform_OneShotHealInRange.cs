/*
 * Heals every beast the finder returns in the AffectRange span centred on the projectile, showing
 * the pooled heal explosion first. It then holds for 1.9 seconds before firing the finish
 * callback.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_OneShotHealInRange : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		playHealExplosionFX (resInfo, attr);
		healBeastInRange (resInfo, attr);
		// The wait is fixed and does not depend on the FX length.
		yield return new WaitForSeconds (1.9f);

		attr.OnActFinish ();
		attr.OnActFinish = () => {return;};
	}

	private void playHealExplosionFX(ProjectileRes resInfo, ProjectileAttr attr)
	{
		Vector3 trgPos = attr.Player.transform.position;
		GameHost.SupportFireHealInRageFXPool.PopObj (trgPos);
	}

	private void healBeastInRange(ProjectileRes resInfo, ProjectileAttr attr)
	{
		eRangePivot rType = eRangePivot.Center;
		Vector3 trgPos = attr.Player.transform.position;
		RangeXInfo rXinfo = RangeCreator.GetRangeX(rType, trgPos.x, attr.AffectRange);

		float healAmount = attr.AffectAmount;

		// HealToBeast takes a position/parent callback; an empty one is passed so no extra
		// follow-up runs per healed beast.
		System.Action<Vector3, Transform> homingCallBck = (Vector3 pos, Transform parent) => 
		{
		};

		Beast[] healTargets = GameHost.BattleBeastGenerator.Finder.FindBeastsInRange(rXinfo.StartX, rXinfo.EndX);

		if (healTargets != null)
		{
			for(int i=0;i<healTargets.Length;i++)
			{
				GameHost.HealToBeast(healTargets[i], healAmount, homingCallBck);
			}
		}
	}
}
