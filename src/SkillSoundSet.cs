/*
 * Holds a skill's activation sound name and an optional list of hit sound names, which is null
 * when omitted.
 */
using System.Collections.Generic;

public class SkillSoundSet
{
    public string SkillActiveFileName { get; private set; }
    public List<string> SkillHitFileName { get; private set; }

    public SkillSoundSet(string activeSound, List<string> skillHitSound = null)
    {
        this.SkillActiveFileName = activeSound;
        this.SkillHitFileName = skillHitSound;
    }
}
