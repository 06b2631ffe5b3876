// The scenes, built in code as the engine would load them from the editor's files.
using System;
using System.Linq;
using System.Reflection;
using People;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static GameManager.RunMode runMode = GameManager.RunMode.Normal;
    static int saveDataIndex;

    /// <summary>
    /// Registers the scenes and loads "Launch", as the engine does at start.
    /// </summary>
    public static void Start(GameManager.RunMode mode)
    {
        runMode = mode;
        Engine.scenes["Launch"] = Launch;
        Engine.scenes["Game0"] = Game0;
        Engine.scenes["Game1"] = Engine.scenes["Game2"] = Level;
        SceneManager.LoadScene("Launch");
        Engine.Frame();
    }

    static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static Text Label(string name, Transform parent, string text)
    {
        var t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button Btn(string name, Transform parent, string label, UnityAction click = null)
    {
        var go = Go(name, parent);
        go.AddComponent<Image>();
        var b = go.AddComponent<Button>();
        if (label != null)
            Label("Text", go.transform, label);
        if (click != null)
            b.onClick.AddListener(click);
        return b;
    }

    static Animator Anim(GameObject go, params Clip[] clips)
    {
        var ani = go.AddComponent<Animator>();
        ani.clips.AddRange(clips);
        return ani;
    }

    /// <summary>
    /// Sets a private [SerializeField] field, as the engine's loader does.
    /// </summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Window(Transform parent)
    {
        var w = Go("windowIns", parent);
        w.SetActive(false);
        return w;
    }

    static void Launch()
    {
        var gm = Go("GameManager").AddComponent<GameManager>();
        gm.runMode = runMode;

        var consent = Go("Consent");
        var fs = consent.AddComponent<FirstStart>();
        fs.go = Label("Reminder", consent.transform, "Please read and agree to the terms first").gameObject;
        fs.go.SetActive(false);
        fs.hasRead = Go("Read", consent.transform).AddComponent<Toggle>();
        Btn("Agree", consent.transform, "Agree", fs.FirstStartGame);
        Btn("Agreement", consent.transform, "User agreement", fs.yhxy);
        Btn("Privacy", consent.transform, "Privacy policy", fs.yszc);

        var launch = Go("Launch").AddComponent<Launch>();
        launch.NoSaveData.AddListener(() => SceneManager.LoadScene("Game0"));
        Btn("Start", launch.transform, "Start", launch.GameLaunch);
    }

    static void Game0()
    {
        var speak = Go("Speak").AddComponent<Game0Speak>();
        speak.infos = new[] { "Gold lies deep below.", "Dig it, lift it, bank it.", "Good luck!" };
        speak.text = Label("Line", speak.transform, "");
        speak.nextButton = Btn("Next", speak.transform, "Next");

        var intro = Go("Intro");
        Game0Process process = null;
        Anim(intro, new Clip("intro", 2, (1, g => process.AniPause()), (2, g => process.GameBegin())));
        process = intro.AddComponent<Game0Process>();
        speak.SpeakOver.AddListener(process.AniContiue);
    }

    /// <summary>
    /// An upgrade track on go with its buttons below it: the hire button when it is not hired yet,
    /// the upgrade button, whose text is the price, and the help button when help is given.
    /// </summary>
    static Upgradable Upgrade(GameObject go, long hireCost, long cost, int levelMax, UnityAction onHire, UnityAction help = null, string hireName = "Hire")
    {
        var u = go.AddComponent<Upgradable>();
        u.saveDataIndex = saveDataIndex++;
        u.FirstStepCost = hireCost;
        u.FirstStepFin = hireCost == 0;
        u.developCost = cost;
        u.levelMax = levelMax;
        u.UpgradeButton = Btn("Upgrade", go.transform, "");
        u.UpCostText = u.UpgradeButton.GetComponentInChildren<Text>();
        if (!u.FirstStepFin)
        {
            u.HireButton = Btn(hireName, go.transform, "");
            u.HireCostText = u.HireButton.GetComponentInChildren<Text>();
        }
        if (onHire != null)
            u.OnHire.AddListener(onHire);
        if (help != null)
        {
            u.TapInfoButton = Btn("Help", go.transform, "Tap");
            u.NewPlayerTapHelpCount = 1000;
            u.TryRun.AddListener(help);
        }
        return u;
    }

    static void Level()
    {
        saveDataIndex = 0;
        Go("GameManager").AddComponent<GameManager>();

        var prefabs = Go("Prefabs");
        prefabs.SetActive(false);
        var boss = Go("Boss", prefabs.transform);
        var stone = Go("Stone", prefabs.transform);
        var hit = Go("DigHitEffect", prefabs.transform);
        var coin = Go("Coin", prefabs.transform);
        var woker = Go("Woker", prefabs.transform);
        Anim(woker, new Clip("idle", 0), new Clip("toDig", 0.4f, (0.2f, g => g.GetComponent<Woker>().DigHit())));
        var w = woker.AddComponent<Woker>();
        w.vcp = woker.AddComponent<VoiceClipPlay>();
        w.vcp.ac = new AudioClip { name = "dig" };
        w.DigHitEffect = hit;
        w.DigHitEffectPos = Go("HitPos", woker.transform, 1).transform;

        var liftGo = Go("Lift", null, -8);
        var lift = liftGo.AddComponent<Lift>();
        liftGo.AddComponent<MoneyHere>().text = Label("Money", liftGo.transform, "0");
        lift.Boss = boss;
        lift.Top = Go("Top", liftGo.transform).transform;
        lift.Bottom = Go("Bottom", liftGo.transform).transform;
        lift.LiftObj = Go("LiftObj", liftGo.transform).transform;
        Go("BossPos", lift.LiftObj);
        var trigger = lift.LiftObj.gameObject.AddComponent<Collider2D>();
        trigger.isTrigger = true;
        trigger.enabled = false;
        lift.LiftObj.gameObject.AddComponent<LiftTrigger>();
        Set(lift, "physicsTrigger", trigger);
        Upgrade(liftGo, 100, 50, 10, lift.OnHIre, lift.InputRun).TapInfoButton.gameObject.AddComponent<TapInfo>().lift = lift;

        var uGo = Go("ObjU", null, -12, 2);
        var objU = uGo.AddComponent<ObjU>();
        var bank = uGo.AddComponent<MoneyHere>();
        bank.text = Label("Money", uGo.transform, "0");
        objU.Boss = boss;
        Go("BossPos", uGo.transform);
        objU.U1 = Anim(Go("U1", uGo.transform), new Clip("idle", 0), new Clip("run", 1, (1, g => objU.Run2())));
        objU.U2 = Anim(Go("U2", uGo.transform), new Clip("idle", 0), new Clip("run", 1, (1, g => objU.Run2End()), (1, g => objU.Run3())));
        objU.U3 = Anim(Go("U3", uGo.transform), new Clip("idle", 0), new Clip("run", 1, (1, g => bank.Money2Save())));
        Set(objU, "lift", lift);
        Upgrade(uGo, 100, 50, 10, objU.OnHIre, objU.InputRun).TapInfoButton.gameObject.AddComponent<TapInfo>().objU = objU;

        var mine = Go("Mine");
        var floors = new WorkSpace[3];
        for (int i = 0; i < floors.Length; i++)
        {
            var floor = Go("Floor" + (i + 1), mine.transform, 0, -2 * (i + 1));
            var ws = floors[i] = floor.AddComponent<WorkSpace>();
            floor.AddComponent<MoneyHere>().text = Label("Money", floor.transform, "0");
            floor.AddComponent<Collider2D>().size = new Vector2(20, 1);
            ws.state = i == 0 ? WorkSpace.State.Unlocked : WorkSpace.State.Locked;
            ws.Boss = boss;
            ws.Woker = woker;
            ws.Stone = stone;
            ws.InsMoneyValue = 20 * (i + 1);
            Go("BossPos", floor.transform, 2);
            var wokerPos = Go("WokerPos", floor.transform, 3);
            Go("A", wokerPos.transform);
            Go("B", wokerPos.transform, 4);
            Go("StonePos", floor.transform, 8);
            ws.liftPos = Go("liftPos", floor.transform, -8).transform;
            // Every floor has the unlock button; the first is open from the start.
            var unlock = Upgrade(floor, Math.Max(1, 500 * i * i), 0, 0, ws.OnWorkSpaceHire, null, "UnlockButton(Stone)");
            unlock.FirstStepFin = i == 0;
            unlock.HireButtonMoneyControlObjActive = false;
            var analysis = unlock.HireButton.gameObject.AddComponent<AnalysisUI>();
            unlock.HireButton.onClick.AddListener(() => analysis.TriggerEventPara("unlock_floor"));

            var shop = Go("Workshop", floor.transform);
            var enter = shop.AddComponent<EnterGame>();
            ws.toLocked.AddListener(enter.EnterA);
            ws.toUnlocked.AddListener(enter.EnterB);
            ws.BossState = Upgrade(Go("Boss", shop.transform), 60 * (i + 1), 40 * (i + 1), -1, ws.FreshWokerData, ws.Run);
            ws.BossState.OnHire.AddListener(ws.OnHire);
            ws.BossState.TapInfoButton.gameObject.AddComponent<TapInfo>().workSpace = ws;
            ws.StoneState = Upgrade(Go("Stone", shop.transform), 0, 30 * (i + 1), 2, ws.FreshWokerCount);
            ws.StoneState.LevelUp.AddListener(ws.FreshWokerData);
            ws.StoneState.OnLevelMax.AddListener(ws.FreshWokerCount);
        }

        var moneyUI = Go("MoneyUI").AddComponent<MoneyUI>();
        moneyUI.moneyText = Label("Money", moneyUI.transform, "0");
        moneyUI.effectPerfab = coin;
        moneyUI.effectPosA = Go("A", moneyUI.transform, -12, 2).transform;
        moneyUI.effectPosA2 = Go("A2", moneyUI.transform, 0, 8).transform;
        moneyUI.effectPosB = Go("B", moneyUI.transform, 0, 10).transform;

        var info = Go("ShowInfo").AddComponent<ShowInfo>();
        info.text = Label("Info", info.transform, "");
        info.text.gameObject.SetActive(false);

        var codeWindow = Go("CodeWindow").AddComponent<CodeWindow>();
        codeWindow.codeStrs = new[]
        {
            new CodeWindow.CodeStr { head = "GOLD15", range = new Vector2Int(100000, 199999), moneyP = 1.5f },
            new CodeWindow.CodeStr { head = "FLOORS", range = new Vector2Int(0, 999999), unLockNextFloor = true },
        };
        var codeButton = Btn("Gift", codeWindow.transform, "Gift code", codeWindow.Show);
        var codeAnalysis = codeButton.gameObject.AddComponent<AnalysisUI>();
        codeButton.onClick.AddListener(() => codeAnalysis.TriggerEvent("open_code"));
        var codeIns = Window(codeWindow.transform);
        var codeAds = codeIns.AddComponent<AdsNormalUI>();
        codeAds.banner = codeAds.insertOnEnable = true;
        var input = Go("Input", codeIns.transform).AddComponent<InputField>();
        Btn("Enter", codeIns.transform, "Redeem", () => codeWindow.EnterCode(input));
        Btn("Close", codeIns.transform, "Close", () => codeIns.SetActive(false));

        var mark = Go("MarkWindow").AddComponent<MarkWindow>();
        var markIns = Window(mark.transform);
        Anim(markIns, new Clip("Open", 0.5f), new Clip("Close", 0.5f, (0.5f, g => g.SetActive(false))));
        Label("Title", markIns.transform, "Welcome bonus: 50000 coins");
        Btn("Mark", markIns.transform, "Claim", mark.Mark);

        var pay = Go("GamePay").AddComponent<GamePay>();
        pay.priceRange = new[] { 0, 6, 12 };
        pay.text = Label("Price", pay.transform, "");
        Btn("Buy", pay.transform, "Buy the next floor", pay.ClickBuy);

        var voice = Go("Voice");
        voice.AddComponent<AudioSource>();
        var voiceSetting = voice.AddComponent<VoiceSetting>();
        voiceSetting.VoiceOn = Btn("VoiceOn", voice.transform, "Sound on");
        voiceSetting.VoiceOff = Btn("VoiceOff", voice.transform, "Sound off");

        var smartGo = Go("SmartGame");
        var board = Go("Board", smartGo.transform);
        board.SetActive(false);
        Anim(smartGo, new Clip("idle", 0), new Clip("toShow", 0.5f, (0, g => board.SetActive(true))), new Clip("toClose", 0.5f, (0.5f, g => board.SetActive(false))));
        var smart = smartGo.AddComponent<SmartGame>();
        smart.shitChance = 10;
        smart.GameOverWait = 1;
        smart.images = Enumerable.Range(1, 6).Select(i =>
        {
            var tile = Btn("Tile" + i, board.transform, null);
            tile.onClick.AddListener(() => smart.Click(tile.transform));
            Label("number", tile.transform, "").gameObject.SetActive(false);
            Label("shit", tile.transform, "Boom").gameObject.SetActive(false);
            return tile.image;
        }).ToArray();
        smart.OpenButton = Btn("Open", smartGo.transform, "Mini-game");

        var top = Go("TopUI").AddComponent<TopUI>();
        Btn("Reset", top.transform, "Reset game", top.ResetGame);
        top.TestButton = Go("Test", top.transform);
        Btn("Money", top.TestButton.transform, "Money x2", top.Money90000000000X);
        Btn("Money9000000", top.TestButton.transform, "+9000000", () => GameManager.Instance.Money9000000());

        Go("Ads").AddComponent<Ads>();
        var reward = Btn("AdsReward", null, "Watch an ad: +1000");
        var adsReward = reward.gameObject.AddComponent<AdsRewardUI>();
        reward.gameObject.AddComponent<AdsButtonControl>();
        adsReward.AdsThenEv.AddListener(() => adsReward.AddMoney(1000));
        reward.onClick.AddListener(adsReward.AdsThen);

        var panel = Go("Panel");
        var move = panel.AddComponent<UIMoveArray>();
        move.controlAni = Anim(panel, new Clip("idle", 0), new Clip("toUp", 0.3f), new Clip("toDown", 0.3f));
        move.Up = Btn("Up", panel.transform, "Up");
        move.Down = Btn("Down", panel.transform, "Down");

        var people = Go("People");
        var trigger2 = people.AddComponent<People_T_Event>();
        var peopleAnimation = people.AddComponent<PeopleAnimation>();
        peopleAnimation.animations[0] = people.AddComponent<Animation>();
        peopleAnimation.animations[0].clip = "wave";
        peopleAnimation.opers = new[] { new PeopleAnimation.OperStr { oper = PeopleAnimation.Oper.Play } };
        trigger2.OnEnter.AddListener(peopleAnimation.Enter);

        // Last, so its Start refreshes the unlock buttons after every Upgradable has set its own.
        var game = Go("Game");
        var highest = game.AddComponent<GameHighest>();
        highest.workSpaces = floors;
        var passEffect = game.AddComponent<GamePassEffect>();
        passEffect.PassLv1.AddListener(passEffect.LoadLv2);
        Btn("PassLv1", game.transform, "Pass level 1: 10M", highest.CostMoneyPassLv1);
        Btn("PassLv2", game.transform, "Pass level 2: 1B", highest.CostMoneyPassLv2);
        var passed = Label("Lv2Passed", game.transform, "Level 2 passed");
        passed.gameObject.SetActive(false);
        highest.OnPassLv2Every.AddListener(() => passed.gameObject.SetActive(true));
    }
}
