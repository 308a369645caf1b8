/// <summary>
/// User's level and last level-up time for one invention; new records start at level zero.
/// </summary>
public class UserInventData
{
    public eInvent Type;

    public int Level;

    public System.DateTime LastLevelUpTime;

    public UserInventData(eInvent type)
    {
        Type = type;

        // 초기 발명은 레벨 0부터 시작
        Level = 0;

        LastLevelUpTime = new System.DateTime(2018, 06, 25);
    }
}
