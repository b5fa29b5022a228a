/// <summary>
/// The skill chosen in the level start dialog, for the level that loads next.
/// </summary>
public static class SkillSelect
{
    /// <summary>
    /// A SkillType index; -1 when no skill was chosen.
    /// </summary>
    public static int ActivedSkill = -1;

    public static void ActivedSkillType(int skill)
    {
        ActivedSkill = skill;
    }
}
