/*
 * Tests the save/load screen: 300 slots shown three to a page over 100 pages. Preview objects are
 * named by their position on the page (Shirt0 to Shirt2, Selected0 and so on), while Save, Load
 * and DeleteData act on the selected slot, even when another page is shown. An outfit is compared
 * through a cut of the 'show' dump. Other tests cover persistence across host starts and the
 * refusal of save data that names a foreign type.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Saving and loading outfits in the 300 slots.</summary>
public class SaveLoadTests
{
    /// <summary>What the screen shows of the outfit: the background, the character and the decorations.</summary>
    private static string Outfit()
    {
        string s = Play.Do("show");
        // The text between "Background" and "TouchArea" holds the background, the character and
        // the decorations.
        return s.Substring(s.IndexOf("Background"), s.IndexOf("TouchArea") - s.IndexOf("Background"));
    }

    private static string Text(string sName) => Play.Get<Text>(sName).text;

    [Fact]
    public void SaveThenLoadBringsBackExactlyTheSavedOutfit()
    {
        Play.Game();
        Play.Do("click SaveLoad");
        // Page 1 numbers its slots 1 to 3, and the first slot starts selected.
        Assert.Equal(("1 / 100", "1", "2", "3"), (Text("Page"), Text("Data0"), Text("Data1"), Text("Data2")));
        Assert.NotNull(Play.Find("Selected0"));

        Play.Do("click SaveLoadExit", "click Category5", "click F0000D", "drag 360 780 420 700", "click Category4", "click E0001",
            "click Category7", "click H0010", "click Category16", "click Q0000", "click Q0010", "drag 100 860 200 900",
            "click Category17", "click R0000", "click Category19", "click Background1");
        string saved = Outfit();
        // Slot1 is the second position, so its previews end in 1; slot 0 is still empty and shows
        // no shirt.
        Play.Do("click SaveLoad", "click Slot1", "click Save");
        Assert.Equal(("F0000D", "E0001", "H0010"), (Play.Sprite("Shirt1"), Play.Sprite("Onepiece1"), Play.Sprite("Pants1")));
        Assert.Null(Play.Find("Shirt0"));

        Play.Do("click SaveLoadExit", "click Reset", "click Accept", "click Category5", "click F0010U", "click Category18", "click S0000");
        Assert.NotEqual(saved, Outfit());
        // Load uses the slot still selected from the save, Slot1, and the dump must match exactly,
        // including the dragged positions.
        Play.Do("click SaveLoad", "click Load", "click SaveLoadExit");
        Assert.Equal(saved, Outfit());
    }

    [Fact]
    public void SaveOnAUsedSlotAsksFirstAndDeleteEmptiesTheSlot()
    {
        Play.Game();
        // With no slot clicked, Save writes to the initially selected slot 0, so the second Save
        // hits a used slot.
        Play.Do("click Category5", "click F0000D", "click SaveLoad", "click Save", "click SaveLoadExit",
            "click Category5", "click F0010U", "click SaveLoad", "click Save");
        Assert.Equal("已有一个保存的数据，确定覆盖吗?", Play.Info);
        Play.Do("click Cancel");
        Assert.Equal("F0000D", Play.Sprite("Shirt0"));
        Play.Do("click Save", "click Overwrite");
        Assert.Equal("F0010U", Play.Sprite("Shirt0"));

        Play.Do("click DeleteData");
        Assert.Equal("您确定要删除选中数据吗?", Play.Info);
        Play.Do("click DeleteSave");
        Assert.Null(Play.Find("Shirt0"));
        // An emptied slot's preview is expected to show the default face A0000.
        Assert.Equal("A0000", Play.Sprite("Face0"));
        Play.Do("click Load");
        Assert.Equal("没有保存的数据.", Play.Info);
    }

    [Fact]
    public void SaveAndDeleteAfterPagingActOnTheCurrentSlotAndLeaveTheShownPageAlone()
    {
        Play.Game();
        // Next changes the page but not the selection, so Save still targets slot 0 and asks to
        // overwrite; page 2's position 0 stays empty.
        Play.Do("click Category5", "click F0000D", "click SaveLoad", "click Save", "click SaveLoadExit", "click Category5", "click F0010U",
            "click SaveLoad", "click Next", "click Save", "click Overwrite");
        Assert.Null(Play.Find("Shirt0"));
        Play.Do("click Before");
        Assert.Equal("F0010U", Play.Sprite("Shirt0"));

        // Slot0 on page 2 selects the fourth slot. After Before, DeleteData must empty that slot
        // and not page 1's first one.
        Play.Do("click Next", "click Slot0", "click Save", "click Before", "click DeleteData", "click DeleteSave");
        // The ?. yields null instead of throwing if page 1's preview is gone.
        Assert.Equal("F0010U", Play.Find("Shirt0")?.GetComponent<Image>().sprite.name);
        Play.Do("click Next");
        Assert.Null(Play.Find("Shirt0"));
    }

    [Fact]
    public void PagesStopAtBothEndsAndExitOrEscapeCloseTheScreen()
    {
        Play.Game();
        Play.Do("click SaveLoad", "click Before");
        Assert.Equal(("1 / 100", "1"), (Text("Page"), Text("Data0")));
        // Ninety-nine Next clicks take page 1 to page 100; the extra click must stay there.
        for (int i = 0; i < 99; ++i) Play.Get<Button>("Next").onClick.Invoke();
        Play.Do("click Next");
        // Slot number = 3 × (page − 1) + position + 1, so page 100 shows 298 to 300.
        Assert.Equal(("100 / 100", "298", "300"), (Text("Page"), Text("Data0"), Text("Data2")));
        // The selected slot 0 is on page 1, so page 100 has no selection mark.
        Assert.Null(Play.Find("Selected0"));

        Play.Do("click SaveLoadExit");
        Assert.Null(Play.Find("SaveLoadScreen"));
        Assert.False(Play.Get<GameController>("Game").GetSaveLoad());
        Play.Do("click SaveLoad", "key Escape");
        Assert.Null(Play.Find("SaveLoadScreen"));
        Assert.False(Play.Get<GameController>("Game").GetSaveLoad());
    }

    [Fact]
    public void ASaveMadeBeforeTheHostEndsLoadsAfterANewStart()
    {
        Play.Start();
        // The separate run saves to the third slot; after a restart with the same HOME, that slot
        // is expected to be selected again and to load.
        Program.Run("01.Intro", new StringReader("click Start\nclick Play\nclick TutorialClose\nclick Category5\nclick F0000D\nclick SaveLoad\nclick Slot2\nclick Save\n"));
        Play.Game("en-US", Play.Home);
        Assert.Null(Play.Find("Shirt"));
        Play.Do("click SaveLoad");
        Assert.NotNull(Play.Find("Selected2"));
        Play.Do("click Load");
        Assert.Equal("F0000D", Play.Sprite("Shirt"));
    }

    [Fact]
    public void EachPreviewKeepsTheDrawOrderOfItsOwnSlot()
    {
        Play.Game();
        Play.Do("click Category5", "click F0000D", "click SaveLoad", "click Slot2", "click Save",
            "click SaveLoadExit", "click Category5", "click F0010U", "click SaveLoad", "click Slot0", "click Save", "click SaveLoadExit", "click SaveLoad");
        // Finds the index of the child named s+i among Preview i's children, or -1 if there is
        // none.
        Func<string, int, int> at = (s, i) => Array.IndexOf(Enumerable.Range(0, Play.Find("Preview" + i).transform.childCount)
            .Select(c => Play.Find("Preview" + i).transform.GetChild(c).name).ToArray(), s + i);
        // The F0000D shirt saved in slot 2 sits right after the shoes, while the F0010U shirt in
        // slot 0 sits between pants and one-piece; each preview keeps its own order.
        Assert.Equal(at("Shoes", 2) + 1, at("Shirt", 2));
        Assert.Equal(at("Onepiece", 0) - 1, at("Shirt", 0));
        Assert.Equal(at("Pants", 0) + 1, at("Shirt", 0));
    }

    [Fact]
    public void ASaveNamingAForeignTypeIsRefused()
    {
        string home = Directory.CreateTempSubdirectory().FullName;
        MemoryStream ms = new MemoryStream();
#pragma warning disable SYSLIB0011
        new BinaryFormatter().Serialize(ms, new System.Collections.Generic.List<Version> { new Version(1, 0) });
#pragma warning restore SYSLIB0011
        Directory.CreateDirectory(Path.Combine(home, ".config", "unity3d"));
        // The save is stored base64-encoded in slot 0 of the preferences file, which the
        // PlayerPrefs stub reads from HOME.
        File.WriteAllText(Path.Combine(home, ".config", "unity3d", "playerprefs.json"),
            "{\"Tutorial\":\"0\",\"SaveData0\":\"" + Convert.ToBase64String(ms.ToArray()) + "\"}");
        StringWriter errors = new StringWriter();
        // The Debug.Log stub writes to standard error, so capturing it reveals the logged
        // exception.
        Console.SetError(errors);
        try
        {
            Play.Game("en-US", home);
            Play.Do("click Category5", "click F0000D", "click SaveLoad", "click Load");
        }
        finally
        {
            // Standard error is restored even on failure, so later tests still log normally.
            Console.SetError(new StreamWriter(Console.OpenStandardError()) { AutoFlush = true });
        }
        Assert.Contains("SerializationException: Unexpected type in save data", errors.ToString());
        // The refused load must leave the current outfit untouched.
        Assert.Equal("F0000D", Play.Sprite("Shirt"));
    }
}
