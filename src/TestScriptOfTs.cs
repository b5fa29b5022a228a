/*
 * Debug overlay that shows, in a 100-pixel box at the bottom-left, the unlock levels of the Timer
 * item and the FireArrow skill; OnSelect prints the skill it receives.
 */
using UnityEngine;

public class TestScriptOfTs : MonoBehaviour
{
    void OnGUI()
    {
        GUILayout.BeginArea(new Rect(0, Screen.height - 100, 100, 100));
        GUILayout.Label("Timer:" + LevelData.GetUnLockLevel(ItemType.Timer));
        GUILayout.Label("FireArrow:" + LevelData.GetUnLockLevel(SkillType.FireArrow));
        GUILayout.EndArea();
    }
    void OnSelect(SkillType skill)
    {
        print(skill);
    }
}
