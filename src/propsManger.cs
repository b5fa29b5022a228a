using UnityEngine;

/// <summary>
/// The props of a level and the player's stock of them: allprops holds the bait, the hook and the
/// timer in PropsName order, then the skills in SkillType order (paid with the magic count,
/// `magical`). A prop button starts its prop; one that needs a target takes the next tapped cell
/// (JMFRelay). Also grants items (Raffle) and performs the revive that FailBuyProp offers.
/// </summary>
public class propsManger : MonoBehaviour
{
    public props[] allprops = new props[0];

    public int magical;

    public UILabel message;

    public bool startUseProp;

    public bool tips;

    /// <summary>
    /// The prop started last; while startUseProp it waits for a tapped cell.
    /// </summary>
    public props usingProp;

    void Awake()
    {
        Auxfun.pm = this;
        Load();
    }

    void Start()
    {
        // Only the skill chosen in the level start dialog is on the bar, if the level allows it.
        for (int i = 3; i < allprops.Length; i++)
            allprops[i].gameObject.SetActive(i - 3 == SkillSelect.ActivedSkill && System.Array.IndexOf(Auxfun.gm.levelData.AllowedSkills, (SkillType)(i - 3)) >= 0);
    }

    /// <summary>
    /// Counts from the saved data (all first: NumChange saves them all).
    /// </summary>
    void Load()
    {
        magical = UiMqnger.data.propsNum[(int)PropsName.moping];
        foreach (props p in allprops)
            p.num = p.attrition < 1 ? UiMqnger.data.propsNum[(int)p.propsName] : 0;
        foreach (props p in allprops)
            p.NumChange();
    }

    public void PropSave()
    {
        foreach (props p in allprops)
        {
            if (p.attrition < 1)
                UiMqnger.data.propsNum[(int)p.propsName] = p.num;
        }
        UiMqnger.data.propsNum[(int)PropsName.moping] = magical;
        UiMqnger.data.Save();
    }

    /// <summary>
    /// Grants count of the item named by its PropsName.
    /// </summary>
    public void Raffle(string propName, int count)
    {
        UiMqnger.data.propsNum[(int)System.Enum.Parse(typeof(PropsName), propName)] += count;
        UiMqnger.data.Save();
        Load();
    }

    /// <summary>
    /// A prop button: starts its prop, or puts away the one waiting for a target (pressed again).
    /// </summary>
    public void UseProp(GameObject button)
    {
        props prop = button.GetComponent<props>();
        if (Auxfun.gm.gamePause || CheckWin.Instance.isGameOver)
            return;
        if (startUseProp)
        {
            startUseProp = false;
            if (tips)
                ContainerWidgets.Instance.HideHelper();
            tips = false;
            foreach (Board b in Auxfun.gm.board)
            {
                if (b.isFilled && b.piece.effect != null)
                    Destroy(b.piece.effect);
            }
            if (prop == usingProp)
                return;
        }
        usingProp = prop;
        if (!prop.usingGameProps())
            ContainerWidgets.Instance.CenterMessage(prop.attrition < 1 ? "道具用完了，去商城买一些吧！" : "[55dd33]魔剂[-]用完了，去商城买一些吧！", 1f);
        else if (startUseProp)
            prop.Tips();
    }

    /// <summary>
    /// FailBuyProp's revive with a prop: the one owned, or one bought for 5 diamonds, or the
    /// diamond store first.
    /// </summary>
    public void usePropForLose(props prop, PropOptionWhenFail option, IAPProductEnum product)
    {
        if (option == PropOptionWhenFail.Money)
        {
            Store(() => usePropForLose(prop, PropOptionWhenFail.Diamond, product));
            return;
        }
        if (option == PropOptionWhenFail.Diamond)
        {
            Pay();
            prop.num++;
        }
        Relive();
        prop.usingGameProps();
    }

    /// <summary>
    /// FailBuyProp's revive after a special fish ended the level: 5 diamonds (or the diamond store
    /// first) for 3 moves or 9 seconds.
    /// </summary>
    public void PayForRelive(PropOptionWhenFail option)
    {
        if (option == PropOptionWhenFail.Money)
        {
            Store(() => PayForRelive(PropOptionWhenFail.Diamond));
            return;
        }
        Pay();
        Relive();
        if (WinData.Instance.isMoveLimitGame)
            CheckWin.Instance.AfterReliveInMoveMode(3);
        else
            CheckWin.Instance.AfterReliveInTimeMode(9);
    }

    /// <summary>
    /// The diamond store; when it closes, 5 diamonds buy the revive, fewer end the level.
    /// </summary>
    void Store(OnWidgetClose buy)
    {
        ContainerWidgets.Instance.ShowDemondStore(() =>
        {
            if (UiMqnger.data.money >= 5)
                buy();
            else
                FailBuyProp.Instance.NoUse();
        });
    }

    void Pay()
    {
        Auxfun.uim.MeonyNum -= 5;
        UiMqnger.data.Save();
    }

    void Relive()
    {
        CheckWin.Instance.CancalGameOver();
        Auxfun.gm.gamePause = Auxfun.gm.stopFall = false;
        Auxfun.gm.canMove = true;
        message.gameObject.SetActive(false);
    }
}
