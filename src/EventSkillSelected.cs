/// <summary>
/// The level start dialog's Start: the index of the skill chosen, -1 for none.
/// </summary>
public delegate void EventSkillSelected(int skill);
