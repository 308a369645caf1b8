/// <summary>
/// Plain holder for a beast's spawn delay, standby flag, lane index and attack range.
/// </summary>
public class BeastPlayStatus
{
	public readonly float SKILL_SCALE_UP_RATIO = 0.15f;

	public float SpawnDelay { get; set; }
	public bool IsStandBy { get; set; }
	public int CurStageLaneIndex { get; set; }
	public float AttackRange { get; set; }
}
