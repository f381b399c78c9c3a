/*
 * Exercises the game scene inside the test process through Play. Each Play.Game or Play.Start gets
 * a fresh HOME unless one is passed in, so settings persist only when a test reuses Play.Home.
 * Most steps are textual commands; some tests call onClick.Invoke or the DragDropController
 * methods directly and advance time with Engine.Frame or Program.Frames. Assertions read scene
 * objects and components, notice texts, Time.timeScale, Engine.bQuit, and the lines the host
 * printed.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game scene: dress up, drag, delete, reset and quit, settings, tutorial, share, notices.</summary>
public class GameTests
{
    /// <summary>
    /// Lists the children of Items in hierarchy order as name=sprite@x,y, so both the order and the
    /// world position are checked; for example, "Etc0=Q0000@100,700".
    /// </summary>
    private static string[] Items() =>
        Enumerable.Range(0, Play.Find("Items").transform.childCount).Select(i => Play.Find("Items").transform.GetChild(i).gameObject)
            .Select(go => go.name + "=" + go.GetComponent<Image>().sprite.name + "@" + go.transform.position.x + "," + go.transform.position.y).ToArray();

    [Fact]
    public void DressUpPutsCatalogueEntriesOnTheCharacter()
    {
        Play.Game();
        Play.Do("click Category5", "click F0010U", "click Category4", "click E0001", "click Category7", "click H0010",
            "click Category19", "click Background1", "click Category16", "click Q0000", "click Q0010");

        GameObject shirt = Play.Find("Shirt");
        Assert.Equal("F0010U", Play.Sprite("Shirt"));
        // F0010U is expected to resize the Shirt object to 220 by 180 and place it at 360,770.
        Assert.Equal((220f, 180f), (shirt.GetComponent<RectTransform>().sizeDelta.x, shirt.GetComponent<RectTransform>().sizeDelta.y));
        Assert.Equal((360f, 770f), (shirt.transform.position.x, shirt.transform.position.y));
        // The one-piece entry is expected to set an animator controller named after itself, while
        // the shirt's animator stays empty.
        Assert.Equal("E0001", Play.Get<Animator>("Onepiece").runtimeAnimatorController.name);
        Assert.Null(Play.Get<Animator>("Shirt").runtimeAnimatorController);
        Assert.Equal("H0010", Play.Sprite("Pants"));
        Assert.Equal("Background1", Play.Sprite("Background"));
        // The second decoration is expected 160 units above the first.
        Assert.Equal(new[] { "Etc0=Q0000@100,700", "Etc1=Q0010@100,860" }, Items());
    }

    [Fact]
    public void DecorationsStopAtTheCapWithTheLimitNotice()
    {
        Play.Game("ja-JP");
        Play.Do("click Category17");
        // Invoking onClick directly adds ten decorations without going through the command parser;
        // the eleventh click, via Do, must be refused.
        for (int i = 0; i < 10; ++i) Play.Get<Button>("R0000").onClick.Invoke();
        Play.Do("click R0010");
        Assert.Equal(10, Items().Length);
        // The limit notice ends with the cap, 10, and is in Japanese because of the ja-JP culture.
        Assert.Equal("アイテムの数が最大です。\n\n10", Play.Info);
        Play.Do("click Okay");
        Assert.Null(Play.Find("InfoWindow"));
        // Closing the notice must bring timeScale back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void DragMovesAShirtButNotTheFaceNorWhileSaveLoadIsOpen()
    {
        Play.Game();
        // Drag arguments are the start and end screen points; this one moves 60 right and 80 down.
        Play.Do("click Category5", "click F0000D", "drag 360 780 420 700");
        Assert.Equal((60f, -100f), (Play.Find("Shirt").transform.localPosition.x, Play.Find("Shirt").transform.localPosition.y));

        // This drag starts on the face, which must stay at its local position.
        Play.Do("drag 360 960 200 1100");
        Assert.Equal((0f, 150f), (Play.Find("Face").transform.localPosition.x, Play.Find("Face").transform.localPosition.y));

        // While the save/load screen is open, the same kind of drag must leave the shirt where it
        // was.
        Play.Do("click SaveLoad", "drag 420 700 100 300");
        Assert.Equal((60f, -100f), (Play.Find("Shirt").transform.localPosition.x, Play.Find("Shirt").transform.localPosition.y));
    }

    [Fact]
    public void ADecorationDroppedOnTheTrashIsRemovedAndTheTrashChangesColour()
    {
        Play.Game();
        Play.Do("click Category16", "click Q0000", "click Q0010");
        DragDropController dd = Play.Get<DragDropController>("TouchArea");
        Image trash = Play.Get<Image>("Trash");

        // The drag is driven step by step, with a frame between moves so per-frame updates can
        // colour the trash while the pointer is over it at 640,100.
        Input.mousePosition = new Vector3(100f, 700f);
        dd.OnPointerDown();
        dd.OnDragBegin();
        Engine.Frame();
        Input.mousePosition = new Vector3(640f, 100f);
        dd.OnDrag();
        Engine.Frame();
        Assert.Equal("#DC3232C8", Program.Hex(trash.color));

        dd.OnPointerUp();
        // After the drop, two frames are run before the trash must show its resting colour again
        // and Q0000 must be gone.
        Program.Frames(2);
        Assert.Equal("#781919C8", Program.Hex(trash.color));
        // The remaining decoration keeps its name Etc1; it is not renumbered.
        Assert.Equal(new[] { "Etc1=Q0010@100,860" }, Items());
        Assert.Contains("[sound] delete", Play.Text());
    }

    [Fact]
    public void TheTrashButtonFollowsTheSelectedCategory()
    {
        Play.Game("ko-KR");
        // Category0 cannot be removed, so its trash gives a notice; Category5's trash removes the
        // shirt outright.
        Play.Do("click Category0", "click Trash");
        Assert.Equal("앞머리, 표정, 배경은 제거할 수 없습니다.", Play.Info);
        Play.Do("click Okay", "click Category5", "click F0000D", "click Trash");
        Assert.Null(Play.Find("Shirt"));

        // With Category17 selected, the trash asks before deleting. Cancel keeps all three items,
        // while DeleteAllItems removes only R0000 and R0010, leaving the Q0000 decoration.
        Play.Do("click Category16", "click Q0000", "click Category17", "click R0000", "click R0010", "click Trash");
        Assert.Equal("모든 말풍선을 삭제하겠습니까?", Play.Info);
        Play.Do("click Cancel");
        Assert.Equal(3, Items().Length);
        Play.Do("click Trash", "click DeleteAllItems");
        Assert.Equal(new[] { "Etc0=Q0000@100,700" }, Items());
    }

    [Fact]
    public void ResetAsksBeforeRestoringTheStartingOutfitAndQuitQuits()
    {
        Play.Game();
        // Reset followed by Cancel must change nothing.
        Play.Do("click Category5", "click F0000D", "click Category0", "click A0010", "click Category18", "click S0000",
            "click Category19", "click Background1", "click Reset", "click Cancel");
        Assert.Equal("A0010", Play.Sprite("Face"));
        Assert.NotNull(Play.Find("Shirt"));

        // Accept restores face A0000 and background 0, removes the shirt and decorations, and does
        // not quit.
        Play.Do("click Reset", "click Accept");
        Assert.Equal("A0000", Play.Sprite("Face"));
        Assert.Null(Play.Find("Shirt"));
        Assert.Empty(Items());
        Assert.Equal("Background0", Play.Sprite("Background"));
        Assert.False(Engine.bQuit);

        // The Application.Quit stub prints [quit] and raises Engine.bQuit.
        Assert.Contains("[quit]", Play.Do("click Quit", "click Accept"));
        Assert.True(Engine.bQuit);
    }

    [Fact]
    public void SettingsPauseKeepVolumesAndLanguageAcrossStarts()
    {
        Play.Game();
        string home = Play.Home;
        Play.Do("click Setting");
        // An open settings window pauses the game by setting timeScale to 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("音乐", Play.Get<Text>("MusicLabel").text);
        // The music slider drives the Singleton AudioSource, the sound slider drives
        // AudioListener.volume, and language index 2 switches the labels to Korean.
        Play.Do("set MusicVolume 0.25", "set SoundVolume 0.5", "set Language 2");
        Assert.Equal(0.25f, Play.Get<AudioSource>("Singleton").volume);
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal("음악", Play.Get<Text>("MusicLabel").text);

        Play.Do("click SettingClose");
        Assert.Null(Play.Find("SettingWindow"));
        Assert.Equal(1f, Time.timeScale);
        Play.Do("click Category0", "click Trash");
        Assert.Equal("앞머리, 표정, 배경은 제거할 수 없습니다.", Play.Info);
        Play.Do("click Okay", "click Tutorial");
        Assert.Equal("[ 카테고리와 아이템 ]", Play.Get<Text>("TutorialTitle").text);
        // Escape must close settings and resume the game, just as the close button does.
        Play.Do("click TutorialClose", "click Setting", "key Escape");
        Assert.Null(Play.Find("SettingWindow"));
        Assert.Equal(1f, Time.timeScale);

        // Restarting with the same HOME and an en-US culture must still show Korean, so the stored
        // language choice wins over the system language.
        Play.Game("en-US", home);
        Play.Do("click Setting");
        Assert.Equal(2, Play.Get<Dropdown>("Language").value);
        Assert.Equal(0.25f, Play.Get<Slider>("MusicVolume").value);
        Assert.Equal(0.5f, Play.Get<Slider>("SoundVolume").value);
        Assert.Equal("음악", Play.Get<Text>("MusicLabel").text);
    }

    [Fact]
    public void LeavingTheGameSavesTheVolumeThroughThePauseHandler()
    {
        Play.Start();
        // The input ends while settings is still open, without closing it, so the volume seen
        // after the restart can only come from what the host saves when it stops.
        Program.Run("01.Intro", new StringReader("click Start\nclick Play\nclick TutorialClose\nclick Setting\nset MusicVolume 0.25\n"));
        Play.Game("en-US", Play.Home);
        Assert.Equal(0.25f, Play.Get<AudioSource>("Singleton").volume);
    }

    [Fact]
    public void TutorialOpensOnTheFirstGameOnlyAndWalksSixPages()
    {
        Play.Start("01.Intro", "ja-JP");
        string home = Play.Home;
        // TutorialPrev on the first page must stay on page 1 of 6.
        Play.Do("click Start", "click Play", "click TutorialPrev");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(("1 / 6", "T1"), (Play.Get<Text>("TutorialPage").text, Play.Sprite("Capture")));
        Assert.Equal("[ カテゴリとアイテム ]", Play.Get<Text>("TutorialTitle").text);

        Play.Do("click TutorialNext");
        Assert.Null(Play.Find("Tutorial2"));
        // From page 2, five more Next clicks would reach 7, but the page must stop at 6.
        Play.Do("click TutorialNext", "click TutorialNext", "click TutorialNext", "click TutorialNext", "click TutorialNext");
        Assert.Equal(("6 / 6", "T6"), (Play.Get<Text>("TutorialPage").text, Play.Sprite("Capture")));
        Assert.Equal("[ セーブ／ロード ]", Play.Get<Text>("TutorialTitle").text);
        Play.Do("click TutorialPrev");
        Assert.Equal("5 / 6", Play.Get<Text>("TutorialPage").text);

        Play.Do("click TutorialClose");
        Assert.Null(Play.Find("TutorialWindow"));
        Assert.Equal(1f, Time.timeScale);

        // A second start with the same HOME must not open the tutorial again.
        Play.Start("01.Intro", "ja-JP", home);
        Play.Do("click Start", "click Play");
        Assert.Null(Play.Find("TutorialWindow"));
    }

    [Fact]
    public void ShareAndScreenshotHandTheScreenshotOn()
    {
        Play.Game();
        // Keeps only the [share] lines, trimming any carriage return; 720x1280 comes from the
        // Screen stub's fixed size.
        string[] Shares(string s) => s.Split('\n').Where(l => l.StartsWith("[share]")).Select(l => l.TrimEnd('\r')).ToArray();
        Assert.Equal(new[] { "[share] Native \"YOUR TEXT HERE\" with the screenshot 720x1280" }, Shares(Play.Do("click Share")));
        Assert.Equal(new[] { "[share] screenshot shown 720x1280" }, Shares(Play.Do("click Screenshot")));
    }

    [Fact]
    public void NoticesThatOtherScriptsCallShowTheirTexts()
    {
        Play.Game();
        // Each notice is called directly on the InfoController, and 60 frames are run before its
        // text is read.
        InfoController ic = Play.Get<GameController>("Game").IC_Info;
        (Action, string, string)[] notices =
        {
            (() => ic.newWarning(2), "恭喜您 ! 成功解锁稀有物品 ! ", "Okay"),
            (() => ic.Warning(2), "确认使用稀有物品么?", "Accept"),
            (ic.InappPurchased, "你已经拥有了.", "Okay"),
            (() => ic.FailBuyInapp("timeout"), "获取失败.\n\ntimeout", "Okay"),
        };
        foreach ((Action show, string sText, string sButton) in notices)
        {
            show();
            Program.Frames(60);
            Assert.Equal(sText, Play.Info);
            Play.Do("click " + sButton);
            Assert.Null(Play.Find("InfoWindow"));
        }
        // Accepting the rare-item warning must neither reset the outfit nor quit.
        Assert.Equal("A0000", Play.Sprite("Face"));
        Assert.False(Engine.bQuit);
    }
}
