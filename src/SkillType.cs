/*
 * Three skill kinds, FrostArrow, FireArrow and SlashDown, numbered 0 to 2.
 */
using UnityEngine;

public enum SkillType
{
    FrostArrow,
    FireArrow,
    SlashDown
}
