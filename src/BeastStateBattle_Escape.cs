using UnityEngine;

/// <summary>
/// Runs the beast left at 1.75 times its move speed. Enter releases the skill, turns the beast to
/// face left, starts the escape animation and, for fly or long-range beasts, updates the camera
/// zoom. Each Doing steps left until the beast passes the spawn spot's x or leaves the left edge of
/// the camera view. Leaving the view snaps it to the spawn spot's x. The move animation then stops,
/// and Doing does nothing more until the state is re-entered.
/// </summary>
public class BeastStateBattle_Escape : FSMState
{
	#region Member Variables
	Beast beast;
    /// <summary>
    /// Read once in the constructor, so later changes to EscapeSpot are not picked up.
    /// </summary>
    Vector3 defaultSpawnSpot;

    bool isEscapeComplete;

    Transform battleCamTrans;
    /// <summary>
    /// With the camera at x=50, the escape line is 50 - 30 - 3 = 17.
    /// </summary>
    readonly float CAM_HALF_WIDTH_SIZE_BY_WHOLE_SCREEN_RATIO = 30;    // It means Ortho's size. Ortho's size is half height of frustum.
    readonly float ESCAPE_OFFSET_X = 3;
	#endregion

    public BeastStateBattle_Escape(Pawn _owner)
	{
		owner = _owner;
		beast = owner as Beast;
        battleCamTrans = App.Instance.BattleCamera.transform;
        defaultSpawnSpot = GameHost.Bind.Battle.EscapeSpot.position;
    }

	#region Properties
    /// <summary>
    /// For example, a MoveSpeed of 4 gives 7 units per second.
    /// </summary>
    float escapeSpeed { get { return beast.Stat.MoveSpeed * 1.75f; } }
	#endregion

	public override void Enter()
	{
        isEscapeComplete = false;

        beast.Skill.ForceRelease();
        beast.SetFaceDir(Vector3.left);

        beast.SetAnimatorByEscapeStart();
        beast.SetEnableAutoFaceMotion(true);

        if(beast.IsRoleByFlyOrLong)
            GameHost.UpdateCameraZoomInOutByEscape(beast);
    }

	public override void Doing()
	{
        if(!isEscapeComplete)
            escape();
    }

	public override void Exit()
	{
        beast.SetDisableAutoFaceMotion();
    }

    #region Methods
    private void escape()
    {
        // This is checked first, so a beast already left of the spawn spot stops where it is
        // without being snapped.
        if (isInDefaultSpawnSpot())
        {
            finishEscape();
            return;
        }

        if(isInEscapeSpot())
        {
            warpDefaultSpawnSpot();
            finishEscape();
            return;
        }

        move();

        // in pve
        if(!GameHost.hasAliveBeast())
        {
            // With no live beast, the camera is told to move to a point 15 units left of the
            // escaping beast.
            behaviorScoreMicSay();
        }
    }

    private bool isInDefaultSpawnSpot()
    {
        var beastPos = beast.transform.position;
        var beastX = beastPos.x;
        return beastX < defaultSpawnSpot.x;
    }

    /// <summary>
    /// Camera Width Value + offset
    /// </summary>
    private bool isInEscapeSpot()
    {
        var beastPos = beast.transform.position;
        var beastX = beastPos.x;
        var camX = battleCamTrans.position.x;
        var escapeSpotX = camX - CAM_HALF_WIDTH_SIZE_BY_WHOLE_SCREEN_RATIO - ESCAPE_OFFSET_X;
        return beastX < escapeSpotX;
    }

    private void move()
    {
        var pos = beast.transform.position;
        float deltaMove = Time.deltaTime * escapeSpeed;
        pos.x += Vector3.left.x * deltaMove;
        beast.transform.position = pos;
    }

    private void behaviorScoreMicSay()
    {
        float xOffset = -15;
        var onEscapehPos = beast.transform.position;
        onEscapehPos.x += xOffset;

        var beastPeriod = GameHost.BehaviorScore.CameraMoveScorePeriods[eBehaviorState.ToMove_Escape];
        beastPeriod.Position = onEscapehPos;
        beast.OnBehaviorScoreMic.Say(beastPeriod);
    }

    private void warpDefaultSpawnSpot()
    {
        Vector3 pos = beast.transform.position;
        pos.x = defaultSpawnSpot.x;
        beast.transform.position = pos;
    }

    private void finishEscape()
    {
        beast.Animator.SetBool("IsMove", false);
        // Once set, Doing skips escape until Enter clears the flag.
        isEscapeComplete = true;
    }
    #endregion
}
