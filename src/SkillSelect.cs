using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class SkillSelect
{
    public static void ActivedSkillType(int skill)
    {
        throw new System.NotImplementedException();
    }
}
