/*
 * Drives the game end to end through Play's helpers. Each test first rebuilds the scene with fresh
 * or level. It then acts by clicks, touches, key presses or direct Gui and Sound calls, and moves
 * time forward with wait or Engine.Tick. Finally it checks objects, labels, positions, prefs, the
 * clip on a sound source and the captured console lines. Times are checked just before and just
 * after a change, which pins when that change happens.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Xunit;
using static Play;

public class JobTests
{
    /// <summary>
    /// Both helpers find objects by scene path through Play.at, unlike obj, which asks the current
    /// level.
    /// </summary>
    static string text(string path) => at(path).GetComponent<Text>().text;
    static Vector3 place(string path) => at(path).transform.position;

    [Fact]
    public void FirstStartShowsIntroAndLevelZeroWinsIntoLevelOne()
    {
        fresh();
        Gui.instance.showStart();
        // On a cleared profile, showing the start screen sets the help pref to 1 at once, before
        // the intro has played.
        Assert.Equal(1, PlayerPrefs.GetInt("help"));
        Assert.NotNull(obj("bt_l0"));
        // The intro is checked at 8, 10 and 11 seconds: its text is finished, then its title is at
        // full height, then the info panel is gone.
        wait(8);
        Assert.EndsWith("不是冒险的冒险。。。", text("Canvas/help/info/text"));
        wait(2);
        Assert.Equal(1, at("Canvas/help/info/title").transform.localScale.y);
        wait(1);
        Assert.Null(GameObject.Find("Canvas/help/info"));

        click("bt_l0");
        Assert.Equal("sound55", sound());
        // The two waits bracket the win panel, so it must appear between 1.46 and 1.5 seconds
        // after the click.
        wait(1.46f);
        Assert.False(Game.instance.win_obj.activeSelf);
        wait(0.04f);
        Assert.True(Game.instance.win_obj.activeSelf);
        Assert.False(at("Canvas/playing/bt1_l0").activeSelf);
        wait(1);
        click("Canvas/win/next");
        Assert.Equal(1, Game.levelNo);
        Assert.NotNull(obj("water"));

        // Restarting without clearing prefs keeps help at 1, so this start screen leaves the intro
        // hidden.
        Scene.start(false);
        Gui.instance.showStart();
        Assert.False(at("Canvas/help/info").activeSelf);
    }

    [Fact]
    public void LevelFourGoesOnOnlyWithM2()
    {
        level(4);
        // With m2 inactive, the next button refuses. Its label changes for two seconds, sound5
        // plays and the level stays 4.
        click("Canvas/win/next");
        Assert.Equal("你以为换个马甲就不认得你了？想得美。。", text("Canvas/win/next/Text"));
        wait(2);
        Assert.Equal("下一关", text("Canvas/win/next/Text"));
        Assert.Equal("sound5", sound());
        Assert.Equal(4, Game.levelNo);
        obj("m2").SetActive(true);
        click("Canvas/win/next");
        Assert.Equal(5, Game.levelNo);
    }

    [Fact]
    public void EndPanelShowsRedoesAndRestarts()
    {
        level(6);
        // When ads are not ready, the end panel hides the ad and share buttons and puts rate at
        // the origin.
        Advertisement.ready = false;
        Gui.instance.showEndInfo();
        Assert.False(at("Canvas/end/ad").activeSelf);
        Assert.Equal("重新对话", text("Canvas/end/reStart/Text"));
        Assert.Equal(Vector3.zero, at("Canvas/end/rate").transform.localPosition);
        Assert.False(at("Canvas/end/share").activeSelf);
        Advertisement.ready = true;
        Gui.instance.showEndInfo();
        Assert.True(at("Canvas/end/ad").activeSelf);
        // Redo toggles the panel: the first press brings it to x 0 within two seconds, and the
        // second sends it to x 1200 within one.
        click("Canvas/end/redo");
        wait(2);
        Assert.Equal(0, place("Canvas/end").x);
        click("Canvas/end/redo");
        wait(1);
        Assert.Equal(1200, place("Canvas/end").x);

        level(5);
        Game.instance.a_l5 = 1;
        // The reStart button acts on its own label. This label leads to the win panel a second
        // later, while the label set below resets a_l5 from 1 to 700 and stays on level 5.
        at("Canvas/end/reStart/Text").GetComponent<Text>().text = "举起中腿";
        click("Canvas/end/reStart");
        wait(1);
        Assert.True(Game.instance.win_obj.activeSelf);
        wait(1);
        at("Canvas/end/reStart/Text").GetComponent<Text>().text = "重新开始";
        click("Canvas/end/reStart");
        Assert.Equal(700, Game.instance.a_l5);
        Assert.Equal(5, Game.levelNo);
    }

    [Fact]
    public void RewardedVideoGoesOnWhenFinished()
    {
        level(2);
        Advertisement.ready = true;
        Gui.instance.showEndInfo();
        // The click comes 2.02 seconds after the panel is shown. When ready, it hides the ad
        // button and moves from level 2 to 3; when not ready, it leaves the level as it is.
        wait(2.02f);
        click("Canvas/end/ad");
        Assert.False(at("Canvas/end/ad").activeSelf);
        Assert.Equal(3, Game.levelNo);
        Advertisement.ready = false;
        click("Canvas/end/ad");
        Assert.Equal(3, Game.levelNo);
    }

    [Fact]
    public void ShareSaysTheTextOfTheLanguage()
    {
        fresh();
        Game.lau = SystemLanguage.Chinese;
        click("Canvas/end/share");
        // Chinese selects share index 0 and English index 1, and each index has its own text.
        Assert.Contains("share 0: #蠢蠢穿越大冒险#，一个节操碎地无下限低Low游戏！ | ", printed);
        wait(1);
        Game.lau = SystemLanguage.English;
        click("Canvas/end/share");
        Assert.Contains("share 1: Help!The game is hang Dad,Who can help me:https://itunes.apple.com/cn/app/id0?ls=1&mt=8 | ", printed);

        Gui.instance.showShare();
        wait(0.5f);
        // showShare raises shareItems to y 0 within half a second. Two hideShare calls in a row
        // still leave it at -1.1, checked to three decimals.
        Assert.Equal(0, place("shareItems").y, 3);
        Gui.instance.hideShare();
        Gui.instance.hideShare();
        wait(1);
        Assert.Equal(-1.1f, place("shareItems").y, 3);
    }

    [Fact]
    public void StartButtonsSlideInAndOut()
    {
        fresh();
        Gui.instance.showStartBt();
        wait(0.5f);
        // Half a second after showStartBt the buttons are still at -3.475, and after a full second
        // they are at -0.78. Hiding brings them back to -3.475 within half a second.
        Assert.Equal(-3.475f, place("startBts").y);
        wait(0.5f);
        Assert.Equal(-0.78f, place("startBts").y);
        Gui.instance.hideStartBt();
        wait(0.5f);
        Assert.Equal(-3.475f, place("startBts").y);
    }

    [Fact]
    public void StorePagesOpen()
    {
        fresh();
        // Each click is followed by a one-second wait. The open url lines must come in button
        // order, and the url button opens the picture link rather than a store page.
        foreach (var bt in new[] { "0", "1", "2", "end/rate", "url" })
        {
            click("Canvas/" + bt);
            wait(1);
        }
        var store = "open url https://play.google.com/store/apps/details?id=com.daltetec.";
        Assert.Equal(new[] { store + "bz", store + "bzAr2", store + "bz4", store + "bz3", "open url https://example.com/pic.png" },
            printed.Split('\n').Where(line => line.StartsWith("open url")));
    }

    [Fact]
    public void LeaderboardShows()
    {
        fresh();
        click("Canvas/end/gameCenter");
        Assert.Contains("leaderboard shown", printed);
    }

    [Fact]
    public void ResetForgetsPrefsAndReloads()
    {
        fresh();
        Gui.instance.showStart();
        var main = Game.instance;
        click("Canvas/start1");
        Assert.Equal(0, PlayerPrefs.GetInt("help"));
        Assert.False(main);
        // start1 clears the help pref and destroys the current Game at once; a new Game exists
        // only after the next tick.
        Engine.Tick();
        Assert.True(Game.instance);
    }

    [Fact]
    public void KeyTReloadsOnlyInTestMode()
    {
        // In test mode the start screen leaves help at 0, and the T key destroys the Game on the
        // next tick. Outside test mode the same key leaves it alive.
        fresh(test: true);
        Gui.instance.showStart();
        Assert.Equal(0, PlayerPrefs.GetInt("help"));
        var main = Game.instance;
        Input.keys.Add(KeyCode.T);
        Engine.Tick();
        Assert.False(main);
        fresh();
        main = Game.instance;
        Input.keys.Add(KeyCode.T);
        Engine.Tick();
        Assert.True(main);
    }

    [Fact]
    public void InputLockIgnoresClicksAndDragsUntilCountedDown()
    {
        level(1);
        PlayerPrefs.SetInt("lau4_1", 1);
        // The 0.1-second lock replaces the 10-second one, since input works again after a further
        // 0.08 seconds. While locked, neither the url click nor the drag has any effect, and g0
        // stays at -1.
        InputManager.lockScreen(10);
        InputManager.lockScreen(0.1f);
        click("Canvas/0");
        touch(TouchPhase.Moved, 50, 0);
        Assert.DoesNotContain("open url", printed);
        Assert.Equal(-1, obj("g0").transform.position.x);
        wait(0.08f);
        touch(TouchPhase.Moved, 50, 0);
        // A 50-pixel drag moves g0 by 0.5, from -1 to -0.5.
        Assert.Equal(-0.5f, obj("g0").transform.position.x);
        click("Canvas/0");
        Assert.Contains("open url", printed);
    }

    [Fact]
    public void ScreenBucketsPlaceTheButtonBar()
    {
        // The bar's place depends on the size given to fresh. At 1136x640 it stays at the origin,
        // at 960x640 it drops by 53, and at 1024x768 it drops by 107.
        fresh(1136, 640);
        Assert.Equal(Vector3.zero, place("Canvas/playing/bts"));
        fresh(960, 640);
        Assert.Equal(new Vector3(0, -53, 0), place("Canvas/playing/bts"));
        fresh(1024, 768);
        Assert.Equal(new Vector3(0, -107, 0), place("Canvas/playing/bts"));
        (Screen.width, Screen.height) = (1136, 640);
        // After the size change, reloading through start1 plus one tick puts the bar back at the
        // origin.
        click("Canvas/start1");
        Engine.Tick();
        Assert.Equal(Vector3.zero, place("Canvas/playing/bts"));
    }

    [Fact]
    public void TapsClickOncePerTouchDownInLevelsThreeAndSix()
    {
        level(3);
        touch(TouchPhase.Began, 568, 512);
        // The second Began comes with no empty tick after the first, so both count as one
        // touch-down. The bare tick below ends that touch, and the third tap then counts as a new
        // one.
        touch(TouchPhase.Began, 568, 512);
        Assert.Equal("我是一只\n好草泥马", obj("bt_l3").GetComponent<TextMesh>().text);
        Engine.Tick();
        touch(TouchPhase.Began, 568, 512);
        Assert.Equal("别点我", obj("bt_l3").GetComponent<TextMesh>().text);

        level(6);
        // (568, 320) is the centre of the 1136x640 screen that fresh sets.
        touch(TouchPhase.Began, 568, 320);
        Assert.False(obj("m0_").activeSelf);
    }

    [Fact]
    public void WaterDragNeedsLau4AndStopsAtTheGapBounds()
    {
        level(1);
        // Without the lau4_1 pref, a drag leaves g0 at -1.
        touch(TouchPhase.Moved, 50, 0);
        Assert.Equal(-1, obj("g0").transform.position.x);
        PlayerPrefs.SetInt("lau4_1", 1);
        touch(TouchPhase.Moved, 1, 0);
        Assert.Equal(-20, obj("water").transform.position.y);
        for (int i = 0; i < 4; i++)
            touch(TouchPhase.Moved, 50, 0);
        // Four 50-pixel drags would carry g0 past 0, but it stops at 0. Five 100-pixel drags back
        // would reach -5, but it stops at -3, so g0 stays within -3 to 0.
        Assert.Equal(0, obj("g0").transform.position.x);
        Assert.Equal(new Vector3(1, -7.1f, 0), obj("water").transform.position);
        Assert.Equal(3.35f, obj("water").transform.localScale.y);
        for (int i = 0; i < 5; i++)
            touch(TouchPhase.Moved, -100, 0);
        Assert.Equal(-3, obj("g0").transform.position.x, 4);
    }

    [Fact]
    public void SignTogglesWoodAndSmilesOnce()
    {
        level(3);
        click("bt_l3");
        // The first click enables the wood collider, shows the smile with sound58 a second later
        // and hides it within three seconds. Later clicks toggle the collider without smiling
        // again, so sound58 is printed once.
        Assert.True(obj("wood").GetComponent<BoxCollider2D>().enabled);
        wait(1);
        Assert.True(at("Canvas/smile").activeSelf);
        Assert.Equal("sound58", sound());
        wait(2);
        Assert.False(at("Canvas/smile").activeSelf);
        click("bt_l3");
        Assert.False(obj("wood").GetComponent<BoxCollider2D>().enabled);
        click("bt_l3");
        wait(2);
        Assert.Single(printed.Split('\n'), line => line.StartsWith("sound sound58"));
    }

    [Fact]
    public void PropWalksBetweenMarkersThatRearmEachOther()
    {
        level(3);
        // The prop starts with x scale -2 and a p0_ marker. By 5 seconds it has turned to 2, with
        // p0 and p1_ present. Four seconds later it turns back, with p1 present.
        Assert.Equal(-2, obj("prop").transform.localScale.x);
        Assert.NotNull(obj("p0_"));
        wait(5);
        Assert.Equal(2, obj("prop").transform.localScale.x);
        Assert.NotNull(obj("p0"));
        Assert.NotNull(obj("p1_"));
        wait(4);
        Assert.Equal(-2, obj("prop").transform.localScale.x);
        Assert.NotNull(obj("p1"));
    }

    [Fact]
    public void PropDrownsInTheWaterUnlessTheGameEnded()
    {
        level(1);
        PlayerPrefs.SetInt("lau4_1", 1);
        // In the end state the drag leaves the prop's collider on. In play the same drag plays
        // sound9, and the prop is gone a second later.
        Game.state = Game.States.end;
        touch(TouchPhase.Moved, 50, 0);
        Assert.True(obj("prop").GetComponent<BoxCollider2D>().enabled);
        level(1);
        PlayerPrefs.SetInt("lau4_1", 1);
        touch(TouchPhase.Moved, 50, 0);
        Assert.Equal("sound9", sound());
        wait(1);
        Assert.Null(obj("prop"));
    }

    [Fact]
    public void CutscenePlaysOnce()
    {
        level(6);
        // Starting the cutscene stores lau4_6 at once. After 30 seconds the listed objects are
        // active; 5 seconds later the car is at x -30 and the m0_bt trigger is gone.
        click("m0_bt");
        Assert.True(obj("lau4").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("lau4_6"));
        wait(30);
        foreach (var name in new[] { "m0", "lau5", "lau6", "lau7", "coin", "car" })
            Assert.True(obj(name).activeSelf);
        Assert.Equal(new Vector3(0.7f, 0.7f, 0.6f), obj("coin").transform.localScale);
        Assert.Equal(1, obj("coin").GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(obj("car").GetComponent<SpriteRenderer>().flipX);
        wait(5);
        Assert.Equal(-30, obj("car").transform.position.x);
        Assert.Null(obj("m0_bt"));
    }

    [Fact]
    public void TipSlidesAwayAndIsDestroyed()
    {
        fresh();
        // The Canvas/0 click right after the tip click opens no url, and the tip is destroyed
        // within a second.
        click("Canvas/tipBc");
        click("Canvas/0");
        wait(1);
        Assert.Null(GameObject.Find("Canvas/tipBc"));
        Assert.DoesNotContain("open url", printed);
    }

    [Fact]
    public void HandAndFaceTurnOnlyOneWayEach()
    {
        level(2);
        // f0 shows the hand, sets the face scale to 0.5 and stores my__2. It also shows my_, which
        // is hidden again within half a second.
        click("f/f0");
        Assert.True(obj("f/hand").activeSelf);
        Assert.Equal(new Vector3(0.5f, 0.5f, 0), obj("f/face").transform.localScale);
        Assert.True(obj("my_").activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("my__2"));
        wait(0.5f);
        Assert.False(obj("my_").activeSelf);
        click("f/f1");
        click("f/f1");
        // Two f1 clicks leave the hand at one fixed scale yet play sound30 twice, with source 1
        // holding it.
        Assert.Equal(new Vector3(-0.2f, 0.3f, 0), obj("f/hand").transform.localScale);
        Assert.Equal("sound30", sound(1));
        Assert.Equal(2, printed.Split('\n').Count(line => line.StartsWith("sound sound30")));
    }

    [Fact]
    public void SoundWithoutRestartLeavesAPlayingSource()
    {
        fresh();
        Sound.instance.soundAt(3);
        // With the last argument false, soundAt(4) leaves source 0 on sound3; after a second of
        // ticks, the same call puts sound4 there.
        Sound.instance.soundAt(4, 0.2f, 0, false);
        Assert.Equal("sound3", sound());
        wait(1);
        Sound.instance.soundAt(4, 0.2f, 0, false);
        Assert.Equal("sound4", sound());
    }

    [Fact]
    public void ButtonDownShrinksTheButton()
    {
        fresh();
        // buttonDown scales the pressed button to 0.8 on every axis.
        Gui.instance.buttonDown(at("Canvas/url").transform);
        Assert.Equal(new Vector3(0.8f, 0.8f, 0.8f), at("Canvas/url").transform.localScale);
    }
}
