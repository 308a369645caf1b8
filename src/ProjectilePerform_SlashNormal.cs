/*
 * Melee slash spanning from the projectile's x to the target's x: it bursts props and troops in
 * that span and damages one wreck there using the owner's crit setting and a reward request. It
 * plays the hit FX and sound on a side coroutine, waits for the projectile's own particle system
 * to stop, then finishes.
 */
using UnityEngine;
using System.Collections;

public class ProjectilePerform_SlashNormal : ProjectilePerform
{
	public override IEnumerator ExecutePerform(ProjectileRes resInfo, ProjectileAttr attr)
	{
		float playerX = attr.Player.transform.position.x;
		// Signed distance to the target, used as the range width with a Right pivot; e.g. a player
		// at x 2 and a target at x 7 give 5.
		float destX = attr.TargetPosition.x - playerX;

		float startX = attr.Player.transform.position.x;
		RangeXInfo rXinfo = RangeCreator.GetRangeX (eRangePivot.Right, startX, destX);

		GameHost.BurstProbInRange (rXinfo);
		GameHost.BurstTroopInRange (rXinfo);
		sendDamageToWreckInRange (attr, rXinfo);
		StartCoroutine (playHitFXAndSFX (resInfo, attr));
		yield return attr.Player.IsFXPlaying ();

		attr.OnActFinish ();
		attr.OnActFinish = () => {return;};
	}

	private IEnumerator playHitFXAndSFX(ProjectileRes resInfo, ProjectileAttr attr)
	{
		yield return new WaitForSeconds (0.1f);

		Vector3 fxPos = attr.TargetPosition;
		fxPos.y += 4.0f;
		GameHost.PlayFX (resInfo.EndPerformFXPrefab, fxPos);
		playHitSFX (resInfo);
	}

	private void sendDamageToWreckInRange(ProjectileAttr attr, RangeXInfo rangeInfo)
	{
		BattleWreckGenerator WreckGenerator = GameHost.BattleWreckGenerator;
		float attAmount = attr.AffectAmount;
		Wreck wreck = WreckGenerator.FindWreckInRange (rangeInfo.StartX, rangeInfo.EndX);
		if (wreck != null)
		{
			Vector3 fxPos = attr.TargetPosition;
			fxPos.y += 4.0f;

			Beast attacker = attr.Owner.GetComponent<Beast>();

			// -1 is passed when the attacker has no critical chance; otherwise the shot's CriRatio
			// is used.
			float overrideCriRatio = -1;

			if (attacker.hasCriticalChance)
			{
				overrideCriRatio = attr.CriRatio;
			}

			float hpBefore = GameHost.SendDamageToWreck (wreck, fxPos, attAmount, overrideCriRatio, false);
			GameHost.RequestReward (attr.RewardChance, attacker, wreck, hpBefore, fxPos);
		}
	}
}
