// The level map scene ("main"): the map (pillars, bubbles, flotages, lights), ContainerWidgets with
// its masks, center message and windows, hearts, network time, the settings and the bottom buttons.
// The network screens are built in Scenes.MainNetwork.cs, the store in Scenes.MainStore.cs.
using System;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the map first, then the UI root with ContainerWidgets, the masks, the windows and the
    /// bars. The network screens and the store come last and receive the containers made here.
    /// </summary>
    static void BuildMain()
    {
        BuildMap();
        // The time address follows Server, the same as in the level scene.
        Set(Root("NetTime").AddComponent<NetTime>(), "url", Server + "/time.asp");
        GameObject ui = Root("UI");
        ContainerWidgets cw = ui.AddComponent<ContainerWidgets>();
        // minFpsRefract is set to 20 on the container.
        Set(cw, "minFpsRefract", 20);
        DratarelAudioPlayer music = ui.AddComponent<DratarelAudioPlayer>();
        // Unlike the level's player, this one also sets ifPlayingDontPlay, in addition to the menu
        // clip and looping.
        Set(Set(Set(music, "clip", GameClip.MenuBackground), "isLoop", true), "ifPlayingDontPlay", true);
        Set(cw, "blackMask", Mask("BlackMask", ui, TypeOfMask.Sprite));
        Set(cw, "flowWater", Mask("FlowWater", ui, TypeOfMask.FlowWater));
        Set(cw, "ice", Mask("Ice", ui, TypeOfMask.Ice));
        // Anchor carries FitScaleToScreen and is the parent of every window and of the center
        // message.
        GameObject anchor = Obj("Anchor", ui);
        anchor.AddComponent<FitScaleToScreen>();
        Set(cw, "containerCenterMessage", CenterMessage(anchor));

        GameObject slash = Obj("SlashDown", anchor, false), shizi = Obj("shizizhan", slash);
        // Unlike the level's slash effect, shizizhan here also gets a UISprite.
        shizi.AddComponent<UISprite>();
        TweenAlpha slashAlpha = shizi.AddComponent<TweenAlpha>();
        slashAlpha.from = 0;
        slashAlpha.duration = 0.2f;
        Set(Set(slash.AddComponent<SlashDownEffect>(), "particles", Obj("Particles", shizi, false)), "tweenAlpha", slashAlpha);
        Set(cw, "slashDownEffect", slash);

        // Window builds each of these inactive with a pop tween and a Close button.
        Set(cw, "widgetWin", Window<WidgetWin>("Win", anchor));
        Set(cw, "widgetLose", Window<WidgetLose>("Lose", anchor));
        Set(cw, "widgetLevelStart", LevelStart(anchor));
        // The helper is built the same way as the level's, but as a Window, so it starts inactive
        // and has a Close button.
        WidgetItemSkillHelper helper = Window<WidgetItemSkillHelper>("Helper", anchor);
        foreach (string kind in new[] { "item", "skill" })
        {
            GameObject panel = Obj(kind, helper.gameObject, false);
            Pop(panel);
            Set(Set(helper, kind + "Helper", panel), kind + "Label", Label("Label", panel));
        }
        Set(cw, "widgetHelper", helper);

        GameObject top = Obj("Top", ui);
        GameObject hearts = Obj("Hearts", top);
        RedHeart redHeart = hearts.AddComponent<RedHeart>();
        // Three chained Sets fill the interval, the count label and the time-left label on one
        // RedHeart.
        Set(Set(Set(redHeart, "intervalOfIncrease", 1800), "labelCount", Label("Count", hearts)), "labelTimeLeft", Label("TimeLeft", hearts));
        // The heart template starts hidden. It fades to alpha 0 and scales from half size, and its
        // position and rotation tweens keep their defaults.
        GameObject heart = Obj("LoveHeart", hearts, false);
        heart.AddComponent<UISprite>();
        foreach (Type t in new[] { typeof(TweenPosition), typeof(TweenScale), typeof(TweenRotation) })
            heart.AddComponent(t);
        heart.AddComponent<TweenAlpha>().to = 0;
        heart.GetComponent<TweenScale>().from = Vector3.one * 0.5f;
        LoveHeartEmitter emitter = Obj("Emitter", hearts).AddComponent<LoveHeartEmitter>();
        GameObject target = Obj("Target", hearts);
        // The target sits 60 units above the hearts, and the emitter is given it together with the
        // template and a duration of 2.
        target.transform.localPosition = new Vector3(0, 60);
        Set(Set(Set(emitter, "targetPostion", target.transform), "loveHeart", heart), "duration", 2f);
        GameObject fish = Obj("Fish", top);
        GameObject[] frames = new GameObject[3];
        for (int i = 0; i < frames.Length; i++)
            (frames[i] = Obj("Frame" + i, fish, false)).AddComponent<UISprite>().spriteName = "fish_0" + i;
        Set(Set(fish.AddComponent<ActiveObjectsByTurn>(), "targetObjects", frames), "duration", 0.2f);
        GameObject diamonds = Obj("Diamonds", top);
        Set(diamonds.AddComponent<UiMqnger>(), "labelMoney", Label("Count", diamonds));
        // This propsManger gets no fields set here.
        diamonds.AddComponent<propsManger>();

        WidgetSetup setup = Window<WidgetSetup>("Setup", anchor);
        cw.widgetSetup = setup;
        GameSettingUI settings = setup.gameObject.AddComponent<GameSettingUI>();
        foreach (string s in new[] { "Music", "Sound", "Refract" })
            Set(settings, "label" + s, Label("Label", Button(s, setup.gameObject, settings, "Toggle" + s)));
        // Web calls OpenWeb on the setup window.
        Button("Web", setup.gameObject, setup, "OpenWeb");
        Set(cw, "widgetHandBook", HandBook(anchor));

        GameObject bottom = Obj("Bottom", ui);
        BottomButtonsManager manager = bottom.AddComponent<BottomButtonsManager>();
        WidgetShareUrl share = Window<WidgetShareUrl>("ShareUrl", anchor, "把游戏分享给好友吧！");
        // Each bottom button shows its window, and its own component links back to that window.
        ButtonShareUrl buttonShare = Button("Share", bottom, share, "Show").AddComponent<ButtonShareUrl>();
        buttonShare.widgetshareurl = share;
        buttonShare.countBox = Obj("Badge", buttonShare.gameObject, false);
        WidgetFirstRecharge firstRecharge = Window<WidgetFirstRecharge>("FirstRecharge", anchor, "首次充值即送超值礼包！");
        ButtonFirstCharge buttonFirst = Button("FirstCharge", bottom, firstRecharge, "Show").AddComponent<ButtonFirstCharge>();
        buttonFirst.widgetfirstrecharge = firstRecharge;
        Set(firstRecharge, "button", buttonFirst.gameObject);
        // The window's text lists the same pairs as the arrays set below (3 stars for 5 diamonds
        // through 15 for 20), so change both together.
        WidgetStarAward starAward = Window<WidgetStarAward>("StarAward", anchor, "收集星星领钻石：3星5钻，6星5钻，9星10钻，12星10钻，15星20钻");
        Button("Claim", starAward.gameObject, starAward, "Claim");
        ButtonStarAward buttonStar = Button("StarAward", bottom, starAward, "Show").AddComponent<ButtonStarAward>();
        buttonStar.widgetStarAward = starAward;
        buttonStar.countBox = Obj("Badge", buttonStar.gameObject, false);
        buttonStar.countLabel = Label("Count", buttonStar.countBox);
        // starsNeeded and diamonds pair up by index: 3, 6, 9, 12 and 15 stars give 5, 5, 10, 10
        // and 20 diamonds.
        Set(Set(Set(starAward, "button", buttonStar), "starsNeeded", new[] { 3, 6, 9, 12, 15 }), "diamonds", new[] { 5, 5, 10, 10, 20 });
        // Each of the three bottom buttons gets the same BottomButtonsManager.
        foreach (FreshableButton b in new FreshableButton[] { buttonShare, buttonFirst, buttonStar })
            b.bottomButtonsManager = manager;
        Button("Setup", bottom, setup, "Show");
        // HandBook calls ShowWidgetHandBook on the container, which holds the handbook set above.
        Button("HandBook", bottom, cw, "ShowWidgetHandBook");

        // These receive the container, the anchor and the top and bottom bars, so they run after
        // those bars exist.
        BuildMainNetwork(cw, anchor, top, bottom);
        BuildMainStore(cw, anchor, ui, bottom);

        // The fitter gets the anchor and the bottom bar's transform.
        SpecialResolutionFiter fitter = ui.AddComponent<SpecialResolutionFiter>();
        Set(Set(fitter, "anchorCenter0", anchor.transform), "scenesManager", bottom.transform);
        GameObject fits = Obj("Fits", ui, false);
        // For each of the seven resolutions it makes two transforms under the hidden Fits object,
        // for example "ac0_640X960" and "smg_640X960", and sets fields with the same names, 14 in
        // all.
        foreach (string r in new[] { "640X960", "768X1024", "640X853", "480X800", "480X854", "640X1024", "540X960" })
            foreach (string part in new[] { "ac0_", "smg_" })
                Set(fitter, part + r, Obj(part + r, fits).transform);
    }

    /// <summary>
    /// Builds the map's camera and background, then templates under an inactive object, then
    /// bubbles, the bubble wave and the lights, and hands each to LevelMap by field name.
    /// </summary>
    static void BuildMap()
    {
        GameObject map = Root("Map");
        LevelMap lm = map.AddComponent<LevelMap>();
        GameObject cam = Obj("Camera", map);
        cam.AddComponent<Camera>();
        cam.AddComponent<GameJoyAndroidPreRender>();
        Set(lm, "mainCamera", cam);
        Tween<TweenPosition>(cam);
        GameObject bg = Obj("Background", map);
        // The background texture is 960 high and follows the camera with MoveFollow.
        bg.AddComponent<UITexture>().height = 960;
        bg.AddComponent<MoveFollow>().target = cam.transform;
        Set(Set(lm, "backGround", bg), "middleGrounds", new GameObject[0]);

        GameObject templates = Obj("Templates", map, false), pillars = Obj("Pillars", map);
        // The bottom pillar is live in the scene, 500 high with nodes at 150 and 350, and it is
        // the only pillar given a BoxCollider.
        GameObject bottom = Pillar("Bottom", pillars, 500, 150, 350);
        bottom.AddComponent<BoxCollider>();
        Set(Set(Set(lm, "pillarBottom", bottom), "containerPillars", pillars), "pillarLoops", new[] {
            Pillar("PillarA", templates, 600, 100, 250, 400, 550), Pillar("PillarB", templates, 500, 100, 250, 400) });
        GameObject[] flotages = new GameObject[2];
        for (int i = 0; i < flotages.Length; i++)
        {
            flotages[i] = Obj("Flotage" + i, templates);
            flotages[i].AddComponent<UISprite>().spriteName = "flotage_0" + i;
            flotages[i].AddComponent<MoveFollow>().target = cam.transform;
            flotages[i].AddComponent<Flotage>();
        }
        // There are two flotage templates and a flotagesCount of 8, and each template follows the
        // camera.
        Set(Set(Set(lm, "flotages", flotages), "containerFlotages", Obj("Flotages", map)), "flotagesCount", 8);

        GameObject b = Obj("LevelBubble", templates);
        LevelBubble lb = b.AddComponent<LevelBubble>();
        lb.bubble = b.AddComponent<UISprite>();
        lb.stars = new GameObject[5];
        for (int i = 0; i < lb.stars.Length; i++)
            (lb.stars[i] = Obj("Star" + i, b, false)).AddComponent<UISprite>();
        lb.locker = Obj("Locker", b, false);
        lb.label = Label("Label", b);
        lb.tp = Tween<TweenPosition>(b);
        // The bubble's drift uses a radius of 10 and durations between 2 and 4.
        lb.moveRadius = 10;
        lb.minDur = 2;
        lb.maxDur = 4;
        Set(Set(Set(lm, "levelBubble", b), "containerBubbles", Obj("Bubbles", map)), "locker", Obj("Locker", map));
        Set(lm, "dragBounds", Obj("DragBounds", map).AddComponent<UIWidget>());

        GameObject wave = Obj("BubbleWave", map);
        for (int i = 1; i <= 2; i++)
        {
            GameObject ripple = Obj("152-Sprite" + i, wave);
            ripple.AddComponent<UISprite>();
            // Each ripple scales up from zero and fades to transparent white.
            Tween<TweenScale>(ripple).from = Vector3.zero;
            Tween<TweenColor>(ripple).to = new Color(1, 1, 1, 0);
        }
        Set(wave.AddComponent<BubbleWave>(), "interval", 1f);
        Set(lm, "bubbleWave", wave);

        GameObject lights = Obj("Lights", map);
        GameObject flash = Obj("FlashLight", templates), point = Obj("PointLight", templates);
        flash.AddComponent<UISprite>();
        foreach (Type t in new[] { typeof(TweenPosition), typeof(TweenAlpha), typeof(TweenHeight) })
            flash.AddComponent(t);
        FlashLight fl = Set(Set(Set(flash.AddComponent<FlashLight>(), "colors", new[] { Color.white }), "minPositonDuration", 4f), "maxPositionDuration", 8f);
        // Only the maximum of each range is larger than its minimum: alpha from 0.2 to 0.6, width
        // from 200 to 400, height from 20 to 60.
        Set(Set(Set(Set(Set(Set(fl, "minAlpha", 0.2f), "maxAlpha", 0.6f), "minWidth", 200), "maxWidth", 400), "minHeight", 20), "maxHeight", 60);
        Set(Set(Set(Set(fl, "minAlphaDuration", 1f), "maxAlphaDuration", 3f), "minHeightDuration", 1f), "maxHeightDuration", 3f);
        point.AddComponent<UISprite>();
        Tween<TweenPosition>(point);
        Set(Set(Set(point.AddComponent<PointLight>(), "colors", new[] { Color.white }), "moveRadius", 20f), "moveSpeed", 10f);
        ContainerFlashLights cfl = lights.AddComponent<ContainerFlashLights>();
        // The container starts 2 flash lights and keeps 4 point lights, with a flash rate between
        // 2 and 5.
        Set(Set(Set(Set(cfl, "flashLight", flash), "pointLight", point), "flashLight_startCount", 2), "pointLight_count", 4);
        Set(Set(cfl, "flashLight_minRate", 2f), "flashLight_maxRate", 5f);
    }

    /// <summary>
    /// Builds a pillar of the given texture height with one node per value in nodes, plus a contact
    /// point at the top.
    /// </summary>
    static GameObject Pillar(string name, GameObject parent, float height, params float[] nodes)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<UITexture>().height = (int)height;
        Transform[] t = new Transform[nodes.Length];
        for (int i = 0; i < nodes.Length; i++)
            (t[i] = Obj("Node" + i, go).transform).localPosition = new Vector3(i % 2 == 0 ? -120 : 120, nodes[i]);
        Transform contact = Obj("Contact", go).transform;
        // The contact point sits at the pillar's height, for example (0,600) for PillarA.
        contact.localPosition = new Vector3(0, height);
        Set(Set(go.AddComponent<LevelPillar>(), "nodes", t), "contactPoint", contact);
        return go;
    }

    static GameObject Mask(string name, GameObject parent, TypeOfMask type)
    {
        // The mask starts inactive with a fully transparent sprite sized by AutoSetSize, and the
        // 0.3-second TweenMask gets its type and fixed strengths.
        GameObject go = Obj(name, parent, false);
        go.AddComponent<UISprite>().alpha = 0;
        go.AddComponent<AutoSetSize>();
        TweenMask tm = go.AddComponent<TweenMask>();
        tm.type = type;
        tm.duration = 0.3f;
        tm.waterpower = 0.02f;
        tm.icepower = 0.05f;
        tm.icealpha = 0.6f;
        return go;
    }

    static ContainerCenterMessage CenterMessage(GameObject parent)
    {
        GameObject go = Obj("CenterMessage", parent, false);
        ContainerCenterMessage cm = go.AddComponent<ContainerCenterMessage>();
        GameObject titles = Obj("Titles", go);
        // There is one title object per TitleItem name except one. Child i is named by
        // (TitleItem)i, so the last index in name order gets none.
        GameObject[] t = new GameObject[Enum.GetNames(typeof(TitleItem)).Length - 1];
        for (int i = 0; i < t.Length; i++)
            (t[i] = Obj(((TitleItem)i).ToString(), titles, false)).AddComponent<UISprite>();
        Set(cm, "titleObjects", t);
        cm.labelContent = Label("Content", go);
        cm.labelSure = Label("Label", Button("Sure", go, cm, "OnSure"));
        cm.labelCancel = Label("Label", Button("Cancel", go, cm, "OnCancel"));
        // The message pops on its own object and also carries an event trigger and a collider.
        cm.tweenscale = Pop(go);
        cm.eventTrigger = go.AddComponent<UIEventTrigger>();
        cm.mcollider = go.AddComponent<BoxCollider>();
        return cm;
    }

    static WidgetLevelStart LevelStart(GameObject parent)
    {
        WidgetLevelStart ls = Window<WidgetLevelStart>("LevelStart", parent);
        GameObject w = ls.gameObject;
        Set(Set(ls, "labelTitle", Label("Title", w)), "labelMode", Label("Mode", w));
        UILabel[] scores = new UILabel[3];
        UISprite[] stars = new UISprite[3];
        // Each of the three score labels is paired with a star that has disabled scale and
        // rotation tweens.
        for (int i = 0; i < 3; i++)
        {
            scores[i] = Label("Score" + i, w);
            stars[i] = Obj("Star" + i, w).AddComponent<UISprite>();
            Tween<TweenScale>(stars[i].gameObject);
            Tween<TweenRotation>(stars[i].gameObject);
        }
        Set(Set(ls, "labelScores", scores), "spriteStars", stars);
        GameObject target = Obj("Target", w, false);
        target.AddComponent<UISprite>();
        Tween<TweenRotation>(target);
        Label("Label", target);
        Set(Set(ls, "goTarget", target), "targetRoot", Obj("Targets", w).transform);
        // These are the same three skill titles the level's props bar uses, in the same order.
        string[] skillNames = { "冰冻箭", "火焰箭", "斩击" };
        GameObject[] enable = new GameObject[3], unable = new GameObject[3], selected = new GameObject[3];
        UILabel[] unlock = new UILabel[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject skill = Obj("Skill" + i, w);
            enable[i] = Button("Enable", skill, ls, "SetSelectedSkill");
            // Like the props buttons, Enable passes itself to SetSelectedSkill. The Unable object
            // holds the Unlock label, and Selected starts hidden.
            enable[i].GetComponent<UIButton>().onClick[0].parameters = new[] { new EventDelegate.Parameter(enable[i], null) };
            Label("Name", enable[i], skillNames[i]);
            unlock[i] = Label("Unlock", unable[i] = Obj("Unable", skill));
            selected[i] = Obj("Selected", skill, false);
        }
        // All four arrays line up by skill index 0 to 2.
        Set(Set(Set(Set(ls, "skillsEnable", enable), "skillsUnable", unable), "skillsUnlock", unlock), "effectSelected", selected);
        Button("Start", w, ls, "OnButtonStart");
        return ls;
    }

    static WidgetHandBook HandBook(GameObject parent)
    {
        WidgetHandBook hb = Window<WidgetHandBook>("HandBook", parent);
        GameObject w = hb.gameObject, pages = Obj("Pages", w);
        // names, page i, descriptions, techniques and levelsUnlock all run in parallel over five
        // entries, so page 2 (炸弹鱼) goes with unlock value 2.
        string[] names = { "条纹鱼", "彩色鱼", "炸弹鱼", "气泡鱼", "宝藏" };
        GameObject[] items = new GameObject[names.Length];
        for (int i = 0; i < items.Length; i++)
            (items[i] = Obj("Page" + i, pages)).AddComponent<UISprite>();
        // The pages slide on a disabled TweenPosition that the Left and Right buttons drive
        // through MovePrev and MoveNext.
        Set(Set(Set(hb, "tweenPosition", Tween<TweenPosition>(pages)), "handBookItems", items), "names", names);
        Set(Set(hb, "buttonLeft", Button("Left", w, hb, "MovePrev")), "buttonRight", Button("Right", w, hb, "MoveNext"));
        Set(Set(hb, "locker", Obj("Locker", w, false)), "levelsUnlock", new[] { 0, 0, 2, 3, 4 });
        Set(Set(Set(hb, "labelName", Label("Name", w)), "labelDescription", Label("Description", w)), "labelTechnique", Label("Technique", w));
        Set(hb, "descriptions", new[] {
            "四条同色鱼连成一线时出现，消除时清掉整行或整列。", "五条同色鱼连成一线时出现，能消除场上所有同一种颜色的鱼。",
            "带着倒数的鱼，倒数归零前没有消除它，关卡就失败了。", "每走一步就换一种颜色的鱼。", "随鱼群游向最右一列，游到那里就被收集。" });
        Set(hb, "techniques", new[] {
            "把两条特殊鱼交换，威力更大。", "把彩色鱼和一条鱼交换，消除所有那种颜色的鱼。",
            "先消除炸弹鱼附近的鱼。", "等它变成需要的颜色时再消除它。", "清掉宝藏右边的鱼，让它快点游到边上。" });
        return hb;
    }

    /// <summary>A tween that waits until the game plays it.</summary>
    static T Tween<T>(GameObject go) where T : UITweener
    {
        T t = go.AddComponent<T>();
        // The tween is disabled so it does not run when the scene starts.
        t.enabled = false;
        return t;
    }

    /// <summary>The scale tween that pops a window open (forward) and shut (reverse).</summary>
    static TweenScale Pop(GameObject go)
    {
        TweenScale ts = Tween<TweenScale>(go);
        // The window scales from zero in 0.2 seconds, played forward to open it and in reverse to
        // shut it.
        ts.from = Vector3.zero;
        ts.duration = 0.2f;
        return ts;
    }

    /// <summary>A window (inactive until shown) with its scale tween, its Close button and a text.</summary>
    static T Window<T>(string name, GameObject parent, string text = null) where T : WidgetWindowBase
    {
        // Unlike Dialog, the window object itself starts hidden and carries the pop tween, which
        // is set by field name.
        GameObject go = Obj(name, parent, false);
        TweenScale ts = Pop(go);
        T w = Set(go.AddComponent<T>(), "tweenscale", ts);
        Button("Close", go, w, "Hide");
        // The Text label is added only when text is given, as for the share, first-recharge and
        // star-award windows.
        if (text != null)
            Label("Text", go, text);
        return w;
    }
}
