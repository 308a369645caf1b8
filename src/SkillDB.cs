/// <summary>
/// Holds a skill type together with its chance and its value.
/// </summary>
public class SkillDB
{
    public eSkillType Type;
    public float        Chance;
    public float        Value;

}
