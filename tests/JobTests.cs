/*
 * Drives the whole game through the Harness with typed commands: each test enters a level from an
 * empty save, then clicks, types, calls context-menu items and lets time pass. It reads back scene
 * names, saved values, shown objects and printed lines. Money is often set straight on the save
 * before a purchase, so that a price can be read off as a difference. Printed output stands in for
 * what a player sees or hears, so many checks search the text Do returns.
 */
using System.Linq;
using People;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job the game does, then the rules and error paths the jobs rest on.
/// </summary>
public class JobTests : Harness
{
    [Fact]
    public void LaunchWithoutSaveOpensTheIntroAndKeepsOneGameManager()
    {
        Start();
        var manager = GameManager.Instance;
        Do("click Start");
        Assert.Equal("Game0", Scene);
        // GameBegin skips the typed intro; the 0.2 s run lets the scene load, which happens after
        // the frame, take place.
        Find<Game0Process>("Intro").GameBegin();
        Engine.Run(0.2f);
        Assert.Equal("Game1", Scene);
        Assert.Same(manager, GameManager.Instance);
        Assert.Single(Object.FindObjectsOfType<GameManager>());
    }

    [Fact]
    public void ASaveComesBackAfterARestart()
    {
        Level(1000);
        // The code raises the 1000 to 1500; the boss is then hired for 60 and upgraded for 40.
        Do("click Gift", "type Input GOLD15100000", "click Enter");
        Do("click Floor1/Workshop/Boss/Hire", "click Floor1/Workshop/Boss/Upgrade", "click VoiceOn");
        Save.Lv2Passed = true;
        Do("wait 5");
        // Start keeps only PlayerPrefs, so each value checked below, down to the hired boss
        // object, must come back through the save.
        Start();
        Do("click Start", "wait 0.2");
        Assert.Equal("Game1", Scene);
        Assert.Equal(1500 - 60 - 40, Save.Money);
        Assert.True(Save.VoiceOn && Save.Lv2Passed);
        Assert.Equal(new[] { "GOLD15" }, Save.codeUsed);
        var boss = Find<Upgradable>("Floor1/Workshop/Boss");
        Assert.True(boss.FirstStepFin);
        Assert.Equal((1, 60L), (boss.level, boss.developCost));
        Assert.Equal("60", Text("Floor1/Workshop/Boss/Upgrade/Text"));
        Assert.NotNull(Commands.Find("Floor1/BossPos/Boss(Clone)"));
    }

    [Fact]
    public void GameLaunchLoadAppliesTheSaveToTheLoadedLevel()
    {
        Level(500);
        Do("click Floor2/UnlockButton(Stone)", "wait 5");
        Start();
        // The context-menu item loads the saved level in place of the Start button and must still
        // apply Floor2's unlock.
        Do("menu Launch GameLaunchLoad", "wait 0.2");
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Floor2").state);
    }

    [Fact]
    public void ConsentNeedsTheToggleAndStaysGiven()
    {
        Start();
        // Agreeing before Read is ticked only shows a reminder that is gone within two seconds;
        // with Read ticked the panel closes and stays closed after a restart.
        Do("click Agree");
        Assert.True(Shown("Consent/Reminder"));
        Do("wait 2");
        Assert.False(Shown("Consent/Reminder"));
        Assert.Contains("user agreement", Do("click Agreement"));
        Assert.Contains("privacy policy", Do("click Privacy"));
        Do("click Read", "click Agree");
        Assert.False(Shown("Consent"));
        Start();
        Do("wait 0.1");
        Assert.False(Shown("Consent"));
    }

    [Fact]
    public void TheIntroTypesEachLineThenEntersTheFirstLevel()
    {
        Start();
        Do("click Start", "wait 0.5");
        var part = Text("Speak/Line");
        // Half a second in, only the first few characters of the opening line show, and Next stays
        // hidden until the line is done.
        Assert.True(part.Length > 0 && part.Length < 5 && "Gold lies deep below.".StartsWith(part));
        Assert.False(Shown("Speak/Next"));
        // After the last line the scene is still Game0, and its Next leaves for Game1 about a
        // second later.
        Do("wait 5", "click Next", "wait 6", "click Next", "wait 3");
        Assert.Equal("Game0", Scene);
        Do("click Next", "wait 1.1");
        Assert.Equal("Game1", Scene);
    }

    [Fact]
    public void WorkersDigForTheirFloor()
    {
        Level(1000);
        // One manual dig ends within 6.5 seconds and puts 20 on the floor; the worker's toDig
        // animation is printed.
        var output = Do("click Floor1/Workshop/Boss/Help", "wait 6.5");
        Assert.Contains("Woker(Clone): toDig", output);
        Assert.Equal("20", Text("Floor1/Money"));
        Do("click Floor1/Workshop/Boss/Hire", "click Floor1/Workshop/Boss/Upgrade", "wait 13");
        Assert.NotNull(Commands.Find("Floor1/BossPos/Boss(Clone)"));
        // After the boss is hired and upgraded, 13 seconds bring two more loads of 30 each without
        // another click.
        Assert.Equal((20 + 2 * 30).ToString(), Text("Floor1/Money"));
        Do("click Floor1/Workshop/Stone/Upgrade", "click Floor1/Workshop/Stone/Upgrade", "wait 1");
        Assert.Equal(2, Commands.Find("Floor1/WokerPos").transform.GetComponentsInChildren<Woker>().Length);
    }

    [Fact]
    public void StoneLevelsShortenTheDig()
    {
        Level(1000);
        // With one Stone level the dig ends within 5.6 seconds, under the 6.5 the previous test
        // waits.
        Do("click Floor1/Workshop/Stone/Upgrade", "click Floor1/Workshop/Boss/Help", "wait 5.6");
        Assert.Equal("20", Text("Floor1/Money"));
    }

    [Fact]
    public void TheLiftTakesEachOpenFloorsMoneyOnTheWayDown()
    {
        Level(500);
        // Only Floor1 and Floor2 are open, so the lift carries 20 + 40 = 60 and Floor3 keeps its
        // 80.
        Do("click Floor2/UnlockButton(Stone)");
        Find<MoneyHere>("Floor1").MoneyIn(20);
        Find<MoneyHere>("Floor2").MoneyIn(40);
        Find<MoneyHere>("Floor3").MoneyIn(80);
        Do("click Lift/Help", "wait 6");
        Assert.Equal("60", Text("Lift/Money"));
        Assert.Equal("80", Text("Floor3/Money"));
        // InputPrepare is true after the manual trip; hiring and upgrading the boss sets Speed to
        // 2.5 and clears it.
        Assert.True(Find<Lift>("Lift").InputPrepare);
        Save.Money = 200;
        Do("click Lift/Hire", "click Lift/Upgrade", "wait 0.1");
        Assert.Equal(2.5f, Find<Lift>("Lift").Speed);
        Assert.False(Find<Lift>("Lift").InputPrepare);
        Assert.NotNull(Commands.Find("Lift/LiftObj/BossPos/Boss(Clone)"));
    }

    [Fact]
    public void BankingMovesTheLiftsMoneyIntoTheSavings()
    {
        Level();
        Find<MoneyHere>("Lift").MoneyIn(70);
        // A bank run takes about 3.3 seconds, moves all 70 into the savings, and the save file
        // then holds it.
        var output = Do("click ObjU/Help", "wait 3.3");
        Assert.Contains("U3: run", output);
        Assert.Equal(70, Save.Money);
        Assert.Equal("0", Text("Lift/Money"));
        Assert.Contains("\"money\":70", PlayerPrefs.GetString("SaveData"));
        Save.Money = 200;
        Do("click ObjU/Hire");
        Find<MoneyHere>("Lift").MoneyIn(30);
        Do("wait 3.5");
        // 200 less the hire price of 100, plus 30 moved by the hired banker, gives 130.
        Assert.Equal(230 - 100, Save.Money);
    }

    [Fact]
    public void UpgradesChargeTheirPriceAndStopAtTheMaxLevel()
    {
        Level(59);
        var boss = Find<Upgradable>("Floor1/Workshop/Boss");
        // At 59 the Hire button is hidden, one short of its price of 60.
        Assert.False(Shown("Floor1/Workshop/Boss/Hire"));
        Save.Money = 120;
        Do("click Floor1/Workshop/Boss/Hire");
        Assert.Equal(60, Save.Money);
        Do("click Floor1/Workshop/Boss/Upgrade");
        Assert.Equal((20L, 1, 60L), (Save.Money, boss.level, boss.developCost));
        // Level 1 costs 40 and sets the next price to 60; with 20 left the button is disabled, and
        // calling ClickUpgrade directly changes nothing either.
        Assert.False(boss.UpgradeButton.interactable);
        boss.ClickUpgrade();
        Assert.Equal((20L, 1), (Save.Money, boss.level));

        var stone = Find<Upgradable>("Floor1/Workshop/Stone");
        Save.Money = 1000;
        Do("click Floor1/Workshop/Stone/Upgrade", "click Floor1/Workshop/Stone/Upgrade");
        // Stone upgrades cost 30 then 45; at level 2, the top, the button hides and CanUpgrade is
        // false.
        Assert.Equal((1000L - 30 - 45, 2), (Save.Money, stone.level));
        Assert.False(Shown("Floor1/Workshop/Stone/Upgrade"));
        Assert.False(stone.CanUpgrade());
    }

    [Fact]
    public void PayingAtTheNextFloorUnlocksIt()
    {
        Level(499);
        Assert.False(Find<UnityEngine.UI.Button>("Floor2/UnlockButton(Stone)").interactable);
        Save.Money = 600;
        Do("click Floor2/UnlockButton(Stone)");
        Assert.Equal(100, Save.Money);
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Floor2").state);
        // The unlock costs 500 and is not clickable at 499; it moves the button to Floor3, lowers
        // the lift's bottom to y = -4 and sets the paid price to 12.
        Assert.False(Shown("Floor2/UnlockButton(Stone)"));
        Assert.True(Shown("Floor3/UnlockButton(Stone)"));
        Assert.Equal(-4f, Commands.Find("Lift/Bottom").transform.position.y);
        Assert.Equal("12", Text("GamePay/Price"));
    }

    [Fact]
    public void MoneyShowsAfterTheCoinFliesWithSuffixes()
    {
        // Values are cut, not rounded, to the largest suffix that fits: 1999 gives 1K; past Q the
        // count just grows, so 10^18 gives 1000Q.
        Assert.Equal(new[] { "999", "1K", "1M", "12B", "999T", "1Q", "1000Q" },
            new[] { 999L, 1999L, 1234567L, 12345678901L, 999999999999999L, 1000000000000000L, 1000000000000000000L }.Select(m => m.Money2Show()));
        Level(995);
        // TestEffect adds 5 to the save at once, but the display keeps 995 until the flying coin
        // is gone a second later.
        Do("menu MoneyUI TestEffect");
        Assert.Equal(1000, Save.Money);
        Assert.Equal("995", Text("MoneyUI/Money"));
        Assert.NotNull(Commands.Find("MoneyUI/Coin(Clone)"));
        Do("wait 1");
        Assert.Null(Commands.Find("MoneyUI/Coin(Clone)"));
        Assert.Equal("1K", Text("MoneyUI/Money"));
    }

    [Fact]
    public void GiftCodesAreCheckedThenPaidOncePerHead()
    {
        Level(1000);
        Do("click Gift");
        // Each malformed code gets the same error message and pays nothing.
        foreach (var code in new[] { "GOLD1510000", "GOLDXX123456", "GOLD15099999", "GOLD15200000", "GOLD15abcdef" })
        {
            Do("type Input " + code, "click Enter");
            Assert.Equal("兑换码错误", Text("ShowInfo/Info"));
        }
        Do("type Input GOLD15150000", "click Enter");
        Assert.Equal(1500, Save.Money);
        // A second code of the same kind is refused with another message; a code of another kind
        // still unlocks Floor2 for free.
        Do("type Input GOLD15199999", "click Enter");
        Assert.Equal("已使用同类型兑换码", Text("ShowInfo/Info"));
        Assert.Equal(1500, Save.Money);
        Do("type Input FLOORS000001", "click Enter");
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Floor2").state);
        Assert.Equal(1500, Save.Money);
    }

    [Fact]
    public void TheWelcomeBonusIsOfferedThenPaidOnce()
    {
        Level();
        // The bonus window stays hidden until about 300 seconds of play.
        Do("wait 299");
        Assert.False(Shown("MarkWindow/windowIns"));
        Assert.Contains("windowIns: Close", Do("wait 1.1", "click Mark"));
        // Mark pays 50000, closes the window and saves the flag; later Mark or Show calls neither
        // pay nor reopen it.
        Assert.Equal(50000, Save.Money);
        Assert.Contains("\"marked\":true", PlayerPrefs.GetString("SaveData"));
        Do("wait 0.6");
        Assert.False(Shown("MarkWindow/windowIns"));
        Find<MarkWindow>("MarkWindow").Mark();
        Assert.Equal(50000, Save.Money);
        Find<MarkWindow>("MarkWindow").Show();
        Assert.False(Shown("MarkWindow/windowIns"));
    }

    [Fact]
    public void WithAdsOffTheBonusIsOfferedOnlyInDevelopment()
    {
        TJCfg.adOpen = false;
        Level();
        // With ads off, Normal mode shows no window, while Development shows it and lets Mark pay
        // twice, 100000 in all.
        Find<MarkWindow>("MarkWindow").Show();
        Assert.False(Shown("MarkWindow/windowIns"));
        Level(0, GameManager.RunMode.Development);
        Find<MarkWindow>("MarkWindow").Show();
        Do("click Mark", "wait 1");
        Find<MarkWindow>("MarkWindow").Show();
        Do("click Mark");
        Assert.Equal(100000, Save.Money);
    }

    [Fact]
    public void LevelPassesCostTheirPrice()
    {
        Level(9999999);
        Do("click PassLv1", "click PassLv2");
        Assert.Equal(("Game1", 9999999L), (Scene, Save.Money));
        Save.Money = 10000000;
        Do("click PassLv1", "wait 0.1");
        // 9999999 is one short of the Lv1 pass, which costs 10000000 and loads Game2; the Lv2 pass
        // costs 1000000000 and its mark survives a restart.
        Assert.Equal(("Game2", 0L), (Scene, Save.Money));
        Save.Money = 1500000000;
        Do("click PassLv2");
        Assert.Equal(500000000, Save.Money);
        Assert.True(Save.Lv2Passed && Shown("Game/Lv2Passed"));
        Do("wait 5");
        Start();
        Do("click Start", "wait 0.2");
        Assert.Equal("Game2", Scene);
        Assert.True(Shown("Game/Lv2Passed"));
    }

    [Fact]
    public void BuyingTheNextFloorNeedsAPaidAnswer()
    {
        Level();
        // An unpaid answer from Billing is printed and leaves Floor2 locked.
        Assert.Contains("pay 6: unpaid", Do("click GamePay/Buy"));
        Assert.Equal(WorkSpace.State.Locked, Find<WorkSpace>("Floor2").state);
        Billing.answerPaid = true;
        Do("click GamePay/Buy");
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Floor2").state);
        Assert.Equal("12", Text("GamePay/Price"));
        // After the first paid unlock the price shows 12; two more paid clicks open Floor3 and
        // hide the buy panel.
        Do("click GamePay/Buy", "click GamePay/Buy");
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Floor3").state);
        Assert.False(Shown("GamePay"));
    }

    [Fact]
    public void AdsShowRefreshAndPayByRunMode()
    {
        Level();
        var output = Do("click Gift", "wait 20");
        // Within 20 seconds of opening the gift window the banner shows twice and an interstitial
        // once; closing the window removes the banner.
        Assert.Equal(2, output.Split("banner shown").Length - 1);
        Assert.Contains("interstitial shown", output);
        Assert.Contains("banner removed", Do("click windowIns/Close"));
        Do("click AdsReward");
        // Normal and SDKFunc modes both pay 1000, SDKFunc after printing the watched reward ad;
        // Development pays nothing.
        Assert.Equal(1000, Save.Money);
        Level(0, GameManager.RunMode.SDKFunc);
        Assert.Contains("reward ad watched", Do("click AdsReward"));
        Assert.Equal(1000, Save.Money);
        Level(0, GameManager.RunMode.Development);
        Do("click AdsReward");
        Assert.Equal(0, Save.Money);
    }

    [Fact]
    public void TheAdButtonHidesByItsMode()
    {
        // Rows are mode, ads setting and whether the reward button shows.
        foreach (var (mode, adsOn, shown) in new[] { (GameManager.AdsButtonHideMode.HideWithAdsOn, true, true), (GameManager.AdsButtonHideMode.HideWithAdsOn, false, false), (GameManager.AdsButtonHideMode.AlwaysHide, true, false) })
        {
            TJCfg.adOpen = adsOn;
            Start();
            GameManager.Instance.adsButtonHideMode = mode;
            Do("click Start");
            Find<Game0Process>("Intro").GameBegin();
            Do("wait 0.1");
            Assert.Equal(shown, Shown("AdsReward"));
        }
    }

    [Fact]
    public void AnalyticsEventsCarryTheirKeys()
    {
        Level(500);
        Assert.Contains("[analytics] open_code", Do("click Gift"));
        // A floor unlock reports the level's scene with the value 1.
        Assert.Contains("[analytics] unlock_floor Game1=1", Do("click Floor2/UnlockButton(Stone)"));
    }

    [Fact]
    public void SoundFollowsTheVoiceSetting()
    {
        Level();
        Assert.DoesNotContain("[sound]", Do("click Floor1/Workshop/Boss/Help", "wait 6.5"));
        Do("click VoiceOn");
        Assert.True(Shown("VoiceOff") && !Shown("VoiceOn"));
        Assert.False(Find<AudioSource>("Voice").mute);
        Assert.Contains("[sound] dig", Do("click Floor1/Workshop/Boss/Help", "wait 6.5"));
        Do("click VoiceOff");
        // VoiceOff mutes the Voice source and stores false in the save.
        Assert.True(Find<AudioSource>("Voice").mute);
        Assert.False(Save.VoiceOn);
    }

    [Fact]
    public void TheMiniGamePaysUntilATileEndsIt()
    {
        Level(100);
        var smart = Find<SmartGame>("SmartGame");
        smart.shitChance = 0;
        Do("wait 29");
        Assert.False(Shown("SmartGame/Open"));
        Do("wait 1.2", "click SmartGame/Open", "wait 0.1");
        // A seed whose first rolls are 0, then under 5: chance 0 must not end, and 5 must.
        int seed = Enumerable.Range(0, 100000).First(s => { Random.InitState(s); return Random.Range(0, 100) == 0 && Random.Range(0, 100) < 5; });
        // Reseeding just before the clicks hands them the rolls the search picked.
        Random.InitState(seed);
        Do("click Tile1");
        Assert.Equal(100 + 14, Save.Money);
        Assert.Equal("14", Text("Tile1/number"));
        bool ended = false;
        smart.OnGameEnd.AddListener(() => ended = true);
        Do("click Tile2");
        Assert.True(Shown("Tile2/shit"));
        // About 1.6 seconds after the ending tile, the end event fires, the close animation and a
        // reward ad play, and the board goes; Open returns 30 seconds later.
        var output = Do("wait 1.6");
        Assert.True(ended);
        Assert.Contains("SmartGame: toClose", output);
        Assert.Contains("reward ad watched", output);
        Assert.False(Shown("SmartGame/Board"));
        Do("wait 30");
        Assert.True(Shown("SmartGame/Open"));
    }

    [Fact]
    public void TheMiniGameStaysClosedOnVivoWithAdsOff()
    {
        TJApp.channel = "vivo";
        TJCfg.adOpen = false;
        Level();
        Do("wait 31");
        Assert.False(Shown("SmartGame/Open"));
    }

    [Fact]
    public void LockedWorkshopsHideTheirButtons()
    {
        Level(500);
        // A locked workshop's Upgrade image is clear, and white once the floor is unlocked.
        Assert.Equal(Color.clear, Find<UnityEngine.UI.Button>("Floor2/Workshop/Stone/Upgrade").image.color);
        Do("click Floor2/UnlockButton(Stone)");
        Assert.Equal(Color.white, Find<UnityEngine.UI.Button>("Floor2/Workshop/Stone/Upgrade").image.color);
    }

    [Fact]
    public void ThePanelMovesUpAndDown()
    {
        Level();
        Assert.Contains("Panel: toUp", Do("click Panel/Up"));
        Assert.Contains("Panel: toDown", Do("click Panel/Down"));
    }

    [Fact]
    public void TestToolsAddMoneyAndReset()
    {
        Level(0, GameManager.RunMode.Development);
        // Development mode hides the test tools; the second Level call runs in Normal mode, where
        // Money adds 180000000000001 to the 1 held.
        Assert.False(Shown("TopUI/Test"));
        Level(1);
        Do("click TopUI/Test/Money");
        Assert.Equal(180000000000002, Save.Money);
        Save.Money = 0;
        Do("click Money9000000", "menu Game UnlockNextFloor", "menu GameManager Save");
        Assert.Equal(9000000, Save.Money);
        Assert.Equal(WorkSpace.State.Unlocked, Find<WorkSpace>("Floor2").state);
        // Reset returns to Game0 with no money and deletes the SaveData key.
        Do("click TopUI/Reset", "wait 0.1");
        Assert.Equal(("Game0", 0L), (Scene, Save.Money));
        Assert.False(PlayerPrefs.HasKey("SaveData"));
    }

    [Fact]
    public void PeopleTriggersRunWhatIsJoinedToThem()
    {
        Level();
        Assert.Contains("People: play wave", Do("menu People Launch"));
        var target = new GameObject("Target").AddComponent<People_T_Physics2D>();
        target.gameObject.AddComponent<Collider2D>();
        target.TriggerEnter = true;
        target.TriggerTag = "Player";
        target.triggerCountMax = 1;
        int entered = 0;
        target.OnEnter.AddListener(() => entered++);
        var other = new GameObject("Other");
        // Other starts 10 units away, clear of both 1-by-1 boxes, and for each tag moves onto the
        // target and back, 0.1 seconds apart.
        other.transform.position = new Vector3(10, 0);
        other.AddComponent<Collider2D>().isTrigger = true;
        foreach (var tag in new[] { "Untagged", "Player", "Player" })
        {
            other.tag = tag;
            other.transform.position = new Vector3(0, 0);
            Do("wait 0.1");
            other.transform.position = new Vector3(10, 0);
            Do("wait 0.1");
        }
        // The Untagged pass fails the tag filter, the first Player pass counts, and
        // triggerCountMax 1 stops the second.
        Assert.Equal(1, entered);
    }

    [Fact]
    public void AMessageShowsThenGoes()
    {
        Level();
        Find<ShowInfo>("ShowInfo").Show("hello");
        Assert.Equal("hello", Text("ShowInfo/Info"));
        // A shown message is gone after about two seconds.
        Do("wait 2.1");
        Assert.False(Shown("ShowInfo/Info"));
    }
}
