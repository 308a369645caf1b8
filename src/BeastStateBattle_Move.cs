/*
 * Each frame either moves the beast or hands it to Battle_Skill. The hand-off happens when the
 * beast reaches the next unchecked skill try-spot, unless that spot filters out the skill's type,
 * or when a wreck can be attacked.
 */
using System.Linq;

public class BeastStateBattle_Move : FSMState
{
    enum AttempMoveResult
    {
        Move = 0,
        SkillSpotArrived,
        AttackSpotArrived,
    }

	Beast beast;

    public BeastStateBattle_Move(Pawn _owner)
	{
		owner = _owner;
		beast = owner as Beast;
	}

	public override void Enter()
	{
        beast.SetEnterMoveState();
	}

	public override void Doing()
	{
        var nextDoing = attempNextDoing();

        switch (nextDoing)
        {
            case AttempMoveResult.Move:
                beast.Move();
                break;

            case AttempMoveResult.SkillSpotArrived:
            case AttempMoveResult.AttackSpotArrived:
                beast.SetCurrentState(ePawnState.Battle_Skill);
                break;
        }
	}

	public override void Exit()
	{
        // Leaving movement turns off automatic face motion.
        beast.SetDisableAutoFaceMotion();
    }

    AttempMoveResult attempNextDoing()
    {
        // SkillSpotX를 순회하면서 hit 되었는지 확인.
        // 아직 검사하지 않은 SpotSpot 중 가장 처음 있는
        // Spot을 체크.
        var spotPassingerable = beast.Skill.TrySpots.FirstOrDefault(
            spotInfo => !spotInfo.IsChecked);

        // Only the first unchecked spot is examined each frame.
        if (spotPassingerable != null)
        {
            if (spotPassingerable.SpotPosX <= beast.transform.position.x)
            {
                // A reached spot is marked checked even when it is filtered. A filtered spot is
                // therefore passed over, and the next frame looks at the following spot.
                spotPassingerable.IsChecked = true;

                // hit 된 Spot이 있는데
                // 해당 Spot의 SkillType이 Filtering 거친 Spot일 경우 Move를 이어준다.
                if (!spotPassingerable.IsFiltered(beast.Skill.Attribute.SkillType))
                {
                    return AttempMoveResult.SkillSpotArrived;
                }
            }
        }

        // Attack range is tested after the spot check, so a beast at both a live spot and attack
        // range takes the spot result.
        if (GameHost.AttemptAttackToWreck(beast))
        {
            return AttempMoveResult.AttackSpotArrived;
        }

        return AttempMoveResult.Move;
    }
}
