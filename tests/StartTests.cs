/*
 * Drives the start-up scenes through Play and reads the text log it returns, where lines such as
 * "[scene] 02.Main" record side effects. Each test starts from a scene, sometimes with a culture.
 * It then clicks buttons, sends keys or steps frames, and checks the active scene, which objects
 * exist, the time scale and the quit flag.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>From start-up to the game scene.</summary>
public class StartTests
{
    [Fact]
    public void NoticeOpensTheMainMenuByItself()
    {
        Play.Start("00.Notice");
        Assert.Contains("[scene] 02.Main", Play.Text());
        Assert.Equal("02.Main", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void IntroPlaysMusicAndShowsLoadingTextBeforeTheMenu()
    {
        Play.Start();
        Assert.Contains("[sound] Main", Play.Text());
        Assert.Null(Play.Find("LoadingText"));
        Play.Get<Button>("Start").onClick.Invoke();
        Assert.NotNull(Play.Find("LoadingText"));
        // Sixty frames let the loading text lead on to the main menu.
        Program.Frames(60);
        Assert.Equal("02.Main", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("ko-KR", "TitleK")]
    [InlineData("ja-JP", "TitleJ")]
    [InlineData("fr-FR", "TitleE")]
    public void MenuTitleFollowsTheSystemLanguage(string sCulture, string sTitle)
    {
        Play.Start("00.Notice", sCulture);
        // Keeps only the title objects that exist, so exactly one may be shown; fr-FR has no title
        // of its own and expects TitleE.
        Assert.Equal(new[] { sTitle }, new[] { "TitleE", "TitleJ", "TitleK" }.Where(s => Play.Find(s) != null));
    }

    [Fact]
    public void PlayCallsTheChannelAndOpensLoading()
    {
        Play.Start("00.Notice");
        Play.Text();
        string s = Play.Do("click Play");
        // Finds where each expected log line occurs in the click's output; a missing line gives
        // -1.
        int[] order = new[] { "[sound] play", "[pay] msg 100", "[android] chaping", "[scene] 03.Loading", "[scene] 04.Game" }.Select(x => s.IndexOf(x)).ToArray();
        // The first index must be found and each later index larger, so all five lines must appear
        // in this order; a -1 anywhere after the first fails. The whole log is shown on failure.
        Assert.True(order[0] >= 0 && order.Zip(order.Skip(1)).All(p => p.First < p.Second), s);
    }

    [Fact]
    public void MenuLinksAndBothWaysToExit()
    {
        Play.Start("00.Notice");
        string s = Play.Do("click OtherGames", "click MoreGames", "click Privacy");
        Assert.Contains("[url] https://play.google.com/store/apps/dev?id=DEVELOPER_ID", s);
        Assert.Contains("[android] moreGame", s);
        Assert.Contains("[android] YinSi", s);
        Assert.False(Engine.bQuit);
        // The exit line must come straight before the quit line.
        Assert.Contains("[pay] exit\n[quit]", Play.Do("click Exit"));
        Assert.True(Engine.bQuit);

        // Restarts so the Escape path is checked from a fresh menu.
        Play.Start("00.Notice");
        Assert.Contains("[pay] exit\n[quit]", Play.Do("key Escape"));
    }

    [Fact]
    public void ReviewPausesAndOkOpensTheStoreOnceClosed()
    {
        Play.Start("00.Notice", "ko-KR");
        Play.Do("click Review");
        // The open review popup stops game time.
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Play.Find("ReviewPanel"));
        Assert.StartsWith("파스텔 걸을 즐겨", Play.Get<Text>("ReviewText").text);

        string s = Play.Do("click ReviewOk");
        Assert.Contains("[url] market://details?id=com.example.pastel", s);
        Assert.Null(Play.Find("ReviewWindow"));
        Assert.Null(Play.Find("ReviewPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ReviewCloseAndEscapeCloseOnlyThePopup()
    {
        Play.Start("00.Notice");
        string s = Play.Do("click Review", "click ReviewClose", "click Review");
        // After closing and reopening, the window is back at full scale and fully opaque.
        Assert.Equal((Vector3.one, 1f), (Play.Find("ReviewWindow").transform.localScale, Play.Get<Image>("ReviewWindow").color.a));
        s += Play.Do("key Escape");
        // Neither the close button nor Escape may open a link or quit.
        Assert.DoesNotContain("[url]", s);
        Assert.False(Engine.bQuit);
        Assert.Null(Play.Find("ReviewWindow"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void LoadingFillsTheBarThenTheGameShowsTheStartingOutfit()
    {
        Play.Start("00.Notice");
        Play.Get<Button>("Play").onClick.Invoke();
        Engine.Frame();
        Slider bar = Play.Get<Slider>("LoadingBar");
        List<float> values = new List<float>();
        // Samples the bar once per frame for as long as the loading scene stays active.
        while (SceneManager.GetActiveScene().name == "03.Loading")
        {
            Engine.Frame();
            values.Add(bar.value);
        }
        Assert.Equal(1f, values.Last());
        // Each sample must be at least the one before it.
        Assert.True(values.Zip(values.Skip(1)).All(p => p.First <= p.Second));

        Program.Frames(60);
        Assert.Equal("04.Game", SceneManager.GetActiveScene().name);
        Assert.Equal("A0000", Play.Sprite("Face"));
        Assert.Equal("C0000", Play.Sprite("HairFront"));
        Transform character = Play.Find("Character").transform;
        // Only active children are listed, in hierarchy order.
        Assert.Equal(new[] { "Body", "Face", "HairFront" },
            Enumerable.Range(0, character.childCount).Select(character.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name));
        Assert.Null(Play.Find("InfoWindow"));
        Assert.Null(Play.Find("InfoPanel"));
    }
}
