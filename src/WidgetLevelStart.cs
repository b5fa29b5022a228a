/*
 * Fills the level-start window for one level: title, move or time limit, stars earned, score
 * thresholds, a target icon per non-score win condition, and the skill slots. The selected skill
 * index is saved in PlayerPrefs shifted up by one, so a stored 0 reads back as -1, no selection.
 * Show spawns target icons into goTargets and stores the start callback; Hide destroys those icons
 * and saves the selection. OnButtonStart hides the window and then passes the selected index to
 * that callback.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class WidgetLevelStart : WidgetWindowBase {

    const string lightStarName = "xingxing_01";
    const string unlightStarName = "xingxing_00";
    public const string lastSelectedSkillKey = "LastSelectedSkill";

    [SerializeField]
    UILabel labelTitle;
    [SerializeField]
    UILabel[] labelScores;
    [SerializeField]
    UISprite[] spriteStars;
    [SerializeField]
    UILabel labelMode;
    [SerializeField]
    GameObject goTarget;
    [SerializeField]
    Transform targetRoot;
    [SerializeField]
    GameObject[] skillsEnable;
    [SerializeField]
    GameObject[] skillsUnable;
    [SerializeField]
    UILabel[] skillsUnlock;
    [SerializeField]
    GameObject[] effectSelected;

    int lastSelectedSkill;
    List<GameObject> goTargets = new List<GameObject>();
    EventSkillSelected onStart;

    protected override void Awake()
    {
        base.Awake();
    }

    public void Show(int level, EventSkillSelected eventStart)
    {
        // Stored value is index + 1; the default 0 becomes -1.
        lastSelectedSkill = PlayerPrefs.GetInt(lastSelectedSkillKey, 0) - 1;
        LevelData levelData = LevelData.GetData(level);


        labelTitle.text = string.Format("第{0}关",level);
        labelMode.text = (levelData.GameMode == GameMode.Moves ? "步数：" : "时间：") + levelData.MovesOrTimeLimit;
        GameData gamedata = UiMqnger.data;
        int starLight = 0;
        // pointstars is indexed from 0 by level - 1; a level with no entry shows zero lit stars.
        if (level - 1 < gamedata.pointstars.Count)
        {
            starLight = gamedata.pointstars[level - 1];
        }
        // Stars below the earned count are lit and animated, the rest unlit with their tweens
        // disabled; e.g. starLight 2 lights stars 0 and 1 only.
        for (int i = 0; i < spriteStars.Length; i++)
        {
            TweenScale tweenscale = spriteStars[i].GetComponent<TweenScale>();
            TweenRotation tweenrotation = spriteStars[i].GetComponent<TweenRotation>();
            if (i < starLight)
            {
                spriteStars[i].spriteName = lightStarName;
                tweenscale.enabled = true;
                tweenrotation.enabled = true;
            }
            else
            {
                spriteStars[i].spriteName = unlightStarName;
                tweenscale.enabled = false;
                tweenrotation.enabled = false;
            }
        }
        labelScores[0].text = levelData.WinCondition.ScoreOneStar.ToString();
        labelScores[1].text = levelData.WinCondition.ScoreTwoStar.ToString();
        labelScores[2].text = levelData.WinCondition.ScoreThreeStar.ToString();

        SimpleCondition[] conditions = levelData.WinCondition.Conditions;
        for(int i=0;i<conditions.Length;i++)
        {
            if (conditions[i].WinRequirement != WinRequirement.Score)
            {
                // Each non-score condition gets a clone of the template icon, placed by its
                // condition index: index 1 sits at x -37, index 2 at x 43.
                GameObject go = Instantiate(goTarget) as GameObject;
                go.transform.parent = targetRoot;
                go.transform.localPosition = new Vector3(-37 + 80 * (i - 1), 39, 0);
                go.transform.localScale = Vector3.one;
                go.SetActive(true);
                UISprite sprite = go.GetComponent<UISprite>();
                sprite.spriteName = "Target-" + conditions[i].WinRequirement.ToString();

                UILabel count = go.transform.FindChild("Label").GetComponent<UILabel>();
                count.text = conditions[i].CountNeedToClear.ToString();

                TweenRotation tr = go.GetComponent<TweenRotation>();
                // Each icon's rotation starts one unit later than the previous one, using how many
                // icons are already placed.
                tr.delay = goTargets.Count;
                tr.PlayForward();

                goTargets.Add(go);
            }
        }

        // Shifts the root right 40 units per target fewer than three; e.g. one target gives x =
        // 15.20427 + 80.
        targetRoot.localPosition = new Vector3(15.20427f + (3 - goTargets.Count) * 40, targetRoot.localPosition.y, targetRoot.localPosition.z);

        int allowedskills = levelData.AllowedSkills.Length;
        // With no allowed skills, the selection is cleared. With exactly one, it is forced to
        // index 0. Otherwise the saved choice is kept, unless it is beyond the allowed skills.
        if (allowedskills == 0)
        {
            lastSelectedSkill = -1;
        }
        else if (allowedskills == 1)
        {
            lastSelectedSkill = 0;
        }
        else if (lastSelectedSkill >= allowedskills)
        {
            lastSelectedSkill = -1;
        }
        // skillsUnable, effectSelected and skillsUnlock are read at the same index, so they need
        // at least as many entries as skillsEnable; i is also cast to SkillType for the unlock
        // level.
        for (int i = 0; i < skillsEnable.Length; i++)
        {
            skillsEnable[i].SetActive(i < allowedskills);
            skillsUnable[i].SetActive(i >= allowedskills);
            effectSelected[i].SetActive(i == lastSelectedSkill);
            skillsUnlock[i].text = string.Format("第{0}关解锁", LevelData.GetUnLockLevel((SkillType)i));
        }

        onStart = eventStart;
        Show();

    }

    public void SetSelectedSkill(GameObject go)
    {
        // IndexOf gives -1 for an object not in skillsEnable, which turns off every selection
        // effect.
        lastSelectedSkill = new List<GameObject>(skillsEnable).IndexOf(go);
        for (int i = 0; i < skillsEnable.Length; i++)
        {
            effectSelected[i].SetActive(i == lastSelectedSkill);
        }
    }

    public override void Hide()
    {
        foreach (GameObject go in goTargets)
        {
            Destroy(go);
        }
        goTargets.Clear();

        // Saved as index + 1, matching the read in Show.
        PlayerPrefs.SetInt(lastSelectedSkillKey, lastSelectedSkill + 1);
        base.Hide();
    }

    public void OnButtonStart()
    {
        // Hide runs first, so the selection is saved before the callback starts the level.
        Hide();
        onStart(lastSelectedSkill);
    }
}
