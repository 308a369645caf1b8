using UnityEngine;

//================================================================================================================
// <summary>
// 고슴도치가 사용하는 스킬
// 공중에서 ProjectileAttr.AffectCount 만큼의 가시를 발사한다.
// 적 도착위치는, 고슴도치를 기준으로 ProjectileAttr.AffectRange 만큼 떨어진 거리에 가로 일렬로 도착한다.
// 첫번째 발사체를 기준으로 ProjectileAttr.AffectPeriod 만큼의 시간차를 두고 각 발사체는 발사타이밍이 설정되어 있다.
// </summary>
//================================================================================================================
public class BeastSkillState_PrickleDrop : BeastSkillPattern
{
	//--------------
	// Public method
	//--------------
	public BeastSkillState_PrickleDrop(){}
	public override void EnterAction()
	{
		setSkillFinishCallBacks();
		setOnShootSkill();
		setOnFinishSkillAnimation(ePawnState.Battle_Attack);
		owner.SetAnimatorBySkill();
	}
	public override void DoingAction(){}
	public override void ExitAction(){}

	//-------
	// Utill
	//-------
	protected override void setOnShootSkill()
	{
		owner.OnShootSkill = delegate(Vector3 contactPos){
			ProjectileAttr mainAttr = getProjectileAttr();

			// All prickles aim at one point AffectRange ahead of the owner on x.
			mainAttr.TargetPosition = new Vector3(owner.transform.position.x + mainAttr.AffectRange, 0f, 0f);
			float addAffectPeriod = 0f;
					
			for (int i = 0; i < mainAttr.AffectCount; i++)
			{
				const float START_POS_X_OFFSET = 2f;

				ProjectileAttr attr = getProjectileAttr(mainAttr.TargetPosition);
				Vector3 contactPosition = owner.transform.position;		
				// Prickles line up Force apart, starting 2 units further out and 2 below the
				// owner. For example, Force 1.5 gives offsets 3.5, 5 and 6.5.
				contactPosition.x += (attr.Force * (i+1) + START_POS_X_OFFSET);
				contactPosition.y -= 2f;
				// Delays build up from zero, so AffectPeriod 0.2 gives 0, 0.2 and 0.4. If
				// AffectCount is zero, nothing is shot and no SFX plays.
				attr.AffectPeriod = addAffectPeriod;		
				addAffectPeriod += mainAttr.AffectPeriod;

				shootProjectile(attr, contactPosition, attr.AffectPeriod);
				playSkillActiveSFX(eSFX_Priority.Normal);
			}
		};
	}
}
