// The level scene ("mianPiont"): the board (GameManager, the piece and panel definitions on
// pieceManager in the level files' order), the level's rules and goals, the HUD, the props bar's
// buttons and locks, the prop helper, the center message, the setup, win, lose, store, buy and pay way windows,
// hearts, the network time and the level's music.
using System;
using UnityEngine;
using UnityHost;

public static partial class Scenes
{
    /// <summary>
    /// Builds the level scene's objects in a fixed order: singletons and audio, then the goals, the
    /// windows under ContainerWidgets, the HUD, the store and helper, the props bar, and last the
    /// board. Later steps use objects made earlier, such as the setup window for the Pause button
    /// and the shared panel variable.
    /// </summary>
    static void BuildGame()
    {
        // The AudioManager prefab comes through Resources.Load, so that path must resolve when the
        // scene is built.
        Set(Root("SingleTonManger").AddComponent<SingleTonManger>(), "audioManger", Resources.Load("prefabs/AudioManager"));
        // The time address follows Server, so the --server option also moves where NetTime asks
        // for the time.
        Set(Root("NetTime").AddComponent<NetTime>(), "url", Server + "/time.asp");
        // Registers a tick prefab whose AudioSource carries a one-second clip named Tick.
        Prefab("wlh/TickAudioSource", go => go.AddComponent<AudioSource>().clip = AudioClip.Create("Tick", 1f));

        GameObject ui = Root("UI Root");
        // Set hands back the object it was given, so the inner call sets clip and the outer one
        // sets isLoop on the same player.
        Set(Set(ui.AddComponent<DratarelAudioPlayer>(), "clip", GameClip.BattleBackground01), "isLoop", true);
        GameObject cam = Obj("Camera", ui);
        cam.AddComponent<Camera>();
        // The camera's scale tween starts at 1.05 and runs 0.3 seconds; Tween leaves it disabled
        // until played.
        TweenOrthoSize shake = Tween<TweenOrthoSize>(cam);
        shake.from = 1.05f;
        shake.duration = 0.3f;

        GameObject goals = Obj("Goals", ui);
        MissionTargetDisplay mission = goals.AddComponent<MissionTargetDisplay>();
        // Each label takes its name from the field name minus its three-letter prefix, so "lblIce"
        // gets a label named "Ice".
        foreach (string field in new[] { "lblIce", "lblRock", "lblCuttleFish", "lblBomb", "lblBubble", "lblClean", "lblInsect", "lblVirus", "lblBrother", "lblInvisible", "lblPandora" })
            Set(mission, field, Label(field.Substring(3), goals));
        // lblFishes is assigned directly; the six labels keep this colour order.
        mission.lblFishes = Array.ConvertAll(new[] { "Blue", "Green", "Purple", "Red", "White", "Yellow" }, n => Label(n, goals));
        Set(mission, "lblTreasures", Array.ConvertAll(new[] { "Treasure1", "Treasure2", "Treasure3" }, n => Label(n, goals)));

        GameObject widgets = Obj("ContainerWidgets", ui);
        ContainerWidgets container = widgets.AddComponent<ContainerWidgets>();
        GameObject panel;
        // Dialog fills panel with the window's hidden content. The next Label and Button calls add
        // to that panel until the next Dialog replaces it.
        WidgetSetup setup = Dialog<WidgetSetup>("WidgetSetup", widgets, out panel);
        Label("Title", panel, "暂停");
        // Button wires the click to the named method on the given target, so Resume calls Hide on
        // the setup window.
        Button("Resume", panel, setup, "Hide");
        Button("Return", panel, setup, "Return");
        Button("Restart", panel, setup, "Restart");
        container.widgetSetup = setup;
        WidgetWin win = Dialog<WidgetWin>("WidgetWin", widgets, out panel);
        Label("Title", panel, "过关");
        Set(win, "labelStars", Label("Stars", panel));
        Set(win, "labelScore", Label("Score", panel));
        Button("Map", panel, win, "Map");
        Button("Replay", panel, win, "Replay");
        Set(container, "widgetWin", win);
        WidgetLose lose = Dialog<WidgetLose>("WidgetLose", widgets, out panel);
        Label("Title", panel, "闯关失败");
        Set(lose, "labelScore", Label("Score", panel));
        Button("Map", panel, lose, "Map");
        Button("Replay", panel, lose, "Replay");
        Set(container, "widgetLose", lose);
        // The three masks share one builder and differ only in their TypeOfMask.
        Set(container, "blackMask", Mask("BlackMask", widgets, TypeOfMask.Sprite));
        Set(container, "flowWater", Mask("FlowWater", widgets, TypeOfMask.FlowWater));
        Set(container, "ice", Mask("Ice", widgets, TypeOfMask.Ice));
        Set(container, "containerCenterMessage", CenterMessage(widgets));
        // SlashDown starts inactive, and its Particles child under shizizhan does too.
        GameObject slash = Obj("SlashDown", widgets, false), shizi = Obj("shizizhan", slash);
        TweenAlpha slashAlpha = shizi.AddComponent<TweenAlpha>();
        slashAlpha.from = 0;
        slashAlpha.duration = 0.2f;
        Set(Set(slash.AddComponent<SlashDownEffect>(), "particles", Obj("Particles", shizi, false)), "tweenAlpha", slashAlpha);
        Set(container, "slashDownEffect", slash);

        GameObject hud = Obj("HUD", ui);
        InGameUI game = hud.AddComponent<InGameUI>();
        game.movesLabel = Label("MovesLabel", hud, "步数");
        game.movesText = Label("Moves", hud);
        game.timeLabel = Label("TimeLabel", hud, "时间");
        game.timeText = Label("Time", hud);
        // All four move and time labels start hidden, each with its own disabled scale tween.
        foreach (UILabel label in new[] { game.movesLabel, game.movesText, game.timeLabel, game.timeText })
        {
            label.gameObject.SetActive(false);
            Tween<TweenScale>(label.gameObject);
        }
        Set(hud.AddComponent<Progress>(), "labelScore", Label("Score", hud));
        Set(hud.AddComponent<UiMqnger>(), "labelMoney", Label("Diamonds", hud));
        // Hearts use the same increase interval, 1800, as the map's hearts.
        Set(Set(hud.AddComponent<RedHeart>(), "intervalOfIncrease", 1800), "labelCount", Label("Hearts", hud));
        // Pause shows the setup window built above.
        Button("Pause", hud, setup, "Show");

        Root("AppStoreVersion").AddComponent<AppStoreVersion>();
        // The same store, buy and pay way windows as the map's, for the revive offer's diamond store.
        GameObject login = Obj("Login", widgets);
        // The QQ and WX buttons start hidden, and Store is given this AndroidUnity along with the
        // container.
        AndroidUnity android = login.AddComponent<AndroidUnity>();
        android.buttonQQ = Obj("QQ", login, false);
        android.buttonWX = Obj("WX", login, false);
        Store(container, widgets, android);
        WidgetItemSkillHelper helper = Obj("Helper", widgets).AddComponent<WidgetItemSkillHelper>();
        foreach (string kind in new[] { "item", "skill" })
        {
            // For each kind the panel gets a hidden child with a pop tween. The helper fields are
            // built from the kind, so "item" sets itemHelper and itemLabel.
            panel = Obj(kind, helper.gameObject, false);
            Pop(panel);
            Set(Set(helper, kind + "Helper", panel), kind + "Label", Label("Label", panel));
        }
        Set(container, "widgetHelper", helper);
        game.flyAnim = Obj("Fly", hud).AddComponent<FlyAnimation>();
        // Both fly prefabs, game/FlyBait and game/FlyClock, carry a 0.5-second TweenPosition.
        game.flyAnim.prefabs = Array.ConvertAll(new[] { "FlyBait", "FlyClock" }, n => Prefab("game/" + n, go => go.AddComponent<TweenPosition>().duration = 0.5f));

        // The props bar: the items in ItemType order (PropLock's), then the skills in SkillType order.
        GameObject bar = Obj("Props", ui);
        // The message label starts hidden and is handed to propsManger.
        UILabel message = Label("Message", bar);
        message.gameObject.SetActive(false);
        propsManger pm = bar.AddComponent<propsManger>();
        pm.message = message;
        PropLock locks = bar.AddComponent<PropLock>();
        // These four arrays run in parallel by index, six entries each: entry i gives button i its
        // name, title, props type and stock.
        string[] names = { "Hook", "Bait", "Timer", "FrostArrow", "FireArrow", "SlashDown" }, titles = { "鱼钩", "鱼饵", "加时器", "冰冻箭", "火焰箭", "斩击" };
        Type[] kinds = { typeof(Hook), typeof(Bait), typeof(Clock), typeof(BigFish), typeof(SmallFish), typeof(IceArrow) };
        PropsName[] stock = { PropsName.daoju_yugou, PropsName.daoju_yuer, PropsName.daoju_shijian, PropsName.moping, PropsName.moping, PropsName.moping };
        props[] all = new props[names.Length];
        Func<GameObject, GameObject> self = go =>
        {
            // Sets the button's first click parameter to the button object itself, so the called
            // method receives the button that was pressed.
            go.GetComponent<UIButton>().onClick[0].parameters = new[] { new EventDelegate.Parameter(go, null) };
            return go;
        };
        for (int i = 0; i < all.Length; i++)
        {
            GameObject b = self(Button(names[i], bar, pm, "UseProp"));
            all[i] = (props)b.AddComponent(kinds[i]);
            all[i].propsName = stock[i];
            // The first three entries (Hook, Bait, Timer) get attrition 0, and the three skills
            // get 1.
            all[i].attrition = i < 3 ? 0 : 1;
            Label("Name", b, titles[i]);
            all[i].numText = Label("Num", b);
            all[i].backGrond = b.GetComponent<UISprite>();
        }
        // allprops swaps the first two, so allprops[0] is Bait (all[1]) and allprops[1] is Hook.
        pm.allprops = new[] { all[1], all[0], all[2], all[3], all[4], all[5] };
        // Only the three items have locked twins. The enabled list keeps the names order Hook,
        // Bait, Timer, and goPropsDisable matches it by index.
        locks.goPropsEnable = Array.ConvertAll(new[] { all[0], all[1], all[2] }, p => p.gameObject);
        locks.goPropsDisable = new GameObject[3];
        for (int i = 0; i < 3; i++)
            Label("Name", locks.goPropsDisable[i] = self(Button(names[i] + "Locked", bar, locks, "DisableButtonClickMessage")), titles[i] + "（未解锁）");

        GameObject board = Root("GameManager");
        GameManager gm = board.AddComponent<GameManager>();
        board.AddComponent<CheckWin>();
        board.AddComponent<FailBuyProp>();
        board.AddComponent<SpecialWinCondition>();
        board.AddComponent<WinData>();
        GameObject pieces = Obj("pieceManager", board);
        gm.pieceManager = pieces;
        // The array follows the level files' piece order, so reordering it changes what each piece
        // code in a level means and breaks the index uses below.
        gm.pieceTypes = new PieceDefinition[] { pieces.AddComponent<NormalPiece>(), pieces.AddComponent<TreasurePiece>(),
            pieces.AddComponent<HorizontalPiece>(), pieces.AddComponent<VerticalPiece>(), pieces.AddComponent<BombPiece>(), pieces.AddComponent<ColorPiece>(),
            pieces.AddComponent<DangerousPiece>(), pieces.AddComponent<AutoChangeColorPiece>(), pieces.AddComponent<BrotherPairPiece>() };
        // Indices 1 to 5 (Treasure, Horizontal, Vertical, Bomb, Color) are special, and
        // Commands.Show prints them by the first letter of their type name, such as "B" for
        // BombPiece.
        for (int i = 1; i <= 5; i++)
            gm.pieceTypes[i].isSpecial = true;
        ((BrotherPairPiece)gm.pieceTypes[8]).brotherEffect = Prefab("game/BrotherEffect", null);
        gm.panelTypes = new PanelDefinition[] { pieces.AddComponent<BasicPanel>(), pieces.AddComponent<LockedPanel>() };
        gm.UIROOT = ui;
        GameObject delete = Prefab("game/Delete", null);
        // All six slots hold the same Delete prefab object.
        gm.effectDel = new[] { delete, delete, delete, delete, delete, delete };
        gm.EffectScript = Obj("Effects", board).AddComponent<EffectScript>();
        // Enum.GetNames lists the names in value order, so effect i is the prefab "game/" plus the
        // i-th name.
        Set(gm.EffectScript, "effects", Array.ConvertAll(Enum.GetNames(typeof(EffectType)), n => Prefab("game/" + n, null)));
        Set(gm, "crosshair", Prefab("game/Crosshair", null));
        // Each piece prefab gets an Animation and a Label child.
        Set(gm, "piecePrefab", Prefab("game/Piece", go =>
        {
            go.AddComponent<Animation>();
            Label("Label", go);
        }));
    }

    /// <summary>A prefab (outside the scene, as Resources.Load(path) gives it).</summary>
    static GameObject Prefab(string path, Action<GameObject> make)
    {
        Engine.RegisterResource(path, () =>
        {
            // The object is named after the last path segment, so "game/Delete" makes an object
            // named "Delete".
            GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
            if (make != null)
                make(go);
            return go;
        });
        // Loads the object back through Resources.Load, as game code would.
        return (GameObject)Resources.Load(path);
    }

    /// <summary>A window whose component wakes with the scene; its content is a hidden Panel child with the scale tween.</summary>
    static T Dialog<T>(string name, GameObject parent, out GameObject panel) where T : WidgetWindowBase
    {
        // The window object stays active so its component wakes with the scene, while only its
        // Panel child starts hidden and gets the pop tween.
        T window = Obj(name, parent).AddComponent<T>();
        panel = Obj("Panel", window.gameObject, false);
        window.tweenscale = Pop(panel);
        return window;
    }
}
