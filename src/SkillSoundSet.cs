/*
 * Holds a skill's activation sound file name and its list of hit sound file names, both set only
 * by the constructor.
 */
using System.Collections.Generic;

public class SkillSoundSet
{
    public SkillSoundSet(string activeSound, List<string> skillHitSound)
    {
        SkillActiveFileName = activeSound;
        SkillHitFileName = skillHitSound;
    }

    public string SkillActiveFileName { get; private set; }
    public List<string> SkillHitFileName { get; private set; }
}
