/*
 * Drives the home PC panel of scene 1 through Play's commands and checks its tabs, lock, book
 * reading, quiz, rhyming, diction and bank against PlayerPrefs, Player fields and the data files
 * under Text/PC_Home_Text_Assets. AtThePc runs the caller's saves, sets the start position and an
 * optional saved tab, then walks to the table and asserts the panel opened. Lines takes expected
 * questions and answers from the data files themselves. WithFile adds a data file for one test so
 * next-file and wrap-around steps can be checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class PcPanelTests
{
    /// <summary>
    /// Split on '\n' alone, so a final newline leaves an empty last entry.
    /// </summary>
    static string[] Lines(string file) => Resources.Load<TextAsset>("Text/PC_Home_Text_Assets/" + file).text.Split('\n');

    /// <summary>Runs body while the data file Text/PC_Home_Text_Assets/file.txt exists with that text.</summary>
    static void WithFile(string file, string text, System.Action body)
    {
        // Written under the run's base directory; the finally deletes it even when body fails, so
        // later tests do not see it.
        string path = System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources/Text/PC_Home_Text_Assets", file + ".txt");
        System.IO.File.WriteAllText(path, text);
        try { body(); }
        finally { System.IO.File.Delete(path); }
    }

    /// <summary>Scene 1 with Butman sat at the PC and the panel open.</summary>
    static Play AtThePc(string tab = null, System.Action saves = null)
    {
        var play = new Play(1);
        // The caller's saves run before Home_Map is clicked, so they are in place when the scene
        // is entered.
        saves?.Invoke();
        PlayerPrefs.SetString("StartPosition", "PCPos");
        if (tab != null) PlayerPrefs.SetString("Tab_saves", tab);
        play.Run("click Home_Map", "click Table");
        Assert.True(Obj("PCpanel").activeSelf);
        return play;
    }

    [Fact]
    public void TabsSwitchAndAreSavedExitClosesAndALockLeavesOnlyTheBank()
    {
        using var play = AtThePc("Tab3");
        Assert.Equal("СлЭнг", Get<Text>("Header").text);
        play.Run("click Tab4");
        Assert.Equal("Стайл", Get<Text>("Header").text);
        // The shown tab is fully opaque while hidden ones stop blocking raycasts, and the chosen
        // tab is saved as Tab_saves.
        Assert.Equal(1, Obj("DictionTab").GetComponent<CanvasGroup>().alpha);
        Assert.False(Obj("RhymingTab").GetComponent<CanvasGroup>().blocksRaycasts);
        Assert.Equal("Tab4", PlayerPrefs.GetString("Tab_saves"));

        play.Run("click Exit");
        Assert.False(Obj("PCpanel").activeSelf);
        Assert.True(Obj("PC_Off").activeSelf);
        Assert.True(Obj("Main Camera").GetComponent<Camera_resolution>().dreg);
        Assert.DoesNotContain("Exception", play.Run("click Table", "wait 1"));
        Assert.Equal("Стайл", Get<Text>("Header").text);

        // Locking refuses tab clicks, forces the bank tab and saves wasZablocheno as Da; unlocking
        // deletes that key and lets Tab2 work again.
        Obj("PCpanel").GetComponent<PC_Panel_Script>().ZablocheniyaFunk();
        Assert.Contains("Tab2 takes no click", play.Run("click Tab2"));
        Assert.Equal("Бенк", Get<Text>("Header").text);
        Assert.Equal("Da", PlayerPrefs.GetString("wasZablocheno"));
        Obj("PCpanel").GetComponent<PC_Panel_Script>().RozblocheniyaFunk();
        play.Run("click Tab2");
        Assert.Equal("ТалЭнт", Get<Text>("Header").text);
        Assert.False(PlayerPrefs.HasKey("wasZablocheno"));
    }

    [Fact]
    public void ReadingABookCountsDownPausesWithThePanelAndMarksItRead()
    {
        using var play = AtThePc("Tab1");
        Transform books = Obj("Books").transform;
        Assert.Equal(6, books.childCount);
        string title = books.GetChild(0).name;
        // Read starts the first book; after SaveReading is called directly, the remaining time,
        // shown as m:ss from 1:00 to 2:59, must hold still over the next 2 s.
        play.Run("click Read", "wait 1.5");
        Text time = books.GetChild(0).GetComponentInChildren<Text>();
        Get<Genius_Script>("GeniusTab").SaveReading();
        string saved = time.text;
        play.Run("wait 2");
        Assert.Equal(saved, time.text);
        Assert.Matches(@"^[12]:\d\d$", time.text);
        Assert.InRange(Interpreter.Find("progress").transform.localScale.x, 0.5f, 0.999f);
        Assert.False(books.GetChild(1).GetComponentInChildren<Button>().enabled);

        // Closing the panel pauses the countdown and reopening resumes it; 115 s more finishes the
        // book, which is saved as read, raises wits and is replaced so six remain.
        play.Run("click Exit");
        string paused = time.text;
        play.Run("wait 5");
        Assert.Equal(paused, time.text);
        play.Run("click Table", "wait 1.5");
        Assert.NotEqual(paused, time.text);

        play.Run("wait 115");
        Assert.Equal("read", PlayerPrefs.GetString(title));
        Assert.True(PlayerPrefs.GetFloat("wits") > 0);
        Assert.Equal(6, books.childCount);
        Assert.DoesNotContain(books.Cast<Transform>(), b => b.name == title);
        Assert.DoesNotContain("Exception", play.Run("click Exit", "click Table", "wait 1"));
    }

    [Fact]
    public void WithFewerThanSixUnreadBooksTheListStartsOver()
    {
        using var play = new Play(1);
        string[] titles = (string[])typeof(Genius_Script).GetField("books", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(Obj("GeniusTab").GetComponent<Genius_Script>());
        // Only the first two titles stay unread, fewer than six, so the list starts over: it shows
        // the first six titles and every read mark is deleted.
        foreach (string t in titles.Skip(2)) PlayerPrefs.SetString(t, "read");
        PlayerPrefs.SetString("StartPosition", "PCPos");
        play.Run("click Home_Map", "click Table");
        Assert.Equal(titles.Take(6), Obj("Books").transform.Cast<Transform>().Select(b => b.name));
        Assert.DoesNotContain(titles, t => PlayerPrefs.HasKey(t));
    }

    [Fact]
    public void QuizRightAnswerRaisesGeniusWrongOneCostsHealthThenTheNextQuestionComes()
    {
        using var play = AtThePc("Tab2");
        string[] lines = Lines("Inteligence/Inteligense_0");
        string question = Get<Text>("Question").text;
        // A block is a question line followed by its six answers, the first of them right; so the
        // block at 0 has its right answer at 1 and the next question at 7, which is saved after
        // the 0.8 s fade.
        string right = lines[System.Array.IndexOf(lines, question) + 1];
        // Answers are shown in some order, so the right button is found by its text and the six
        // are compared sorted.
        Button rightButton = Engine.SceneObjects().Select(g => g.GetComponent<Button>()).First(b => b != null && b.name.StartsWith("Answer") && b.GetComponentInChildren<Text>().text == right);
        Assert.Equal(lines.Skip(System.Array.IndexOf(lines, question) + 1).Take(6).OrderBy(t => t),
            Enumerable.Range(1, 6).Select(i => Obj("Answer" + i).GetComponentInChildren<Text>().text).OrderBy(t => t));

        play.Run("click " + rightButton.name);
        Assert.True(PlayerPrefs.GetFloat("talant") > 0);
        play.Run("wait 0.8");
        Assert.Equal(lines[7], Get<Text>("Question").text);
        Assert.Equal(7, PlayerPrefs.GetInt("InteligenseElementInFile"));

        float hp = Player.healthPoints;
        string wrong = Engine.SceneObjects().Select(g => g.GetComponent<Button>()).First(b => b != null && b.name.StartsWith("Answer") && b.GetComponentInChildren<Text>().text != lines[8]).name;
        play.Run("click " + wrong);
        Assert.Equal(hp - 0.5f, Player.healthPoints, 2);
    }

    [Fact]
    public void QuizMovesBlockByBlockAndWrapsAtTheEndOfTheFile()
    {
        using var play = AtThePc("Tab2", () => PlayerPrefs.SetInt("InteligenseElementInFile", 21));
        string[] lines = Lines("Inteligence/Inteligense_0");
        // The block at 21 is the last here, so the next index wraps to 0.
        Assert.Equal(lines[21], Get<Text>("Question").text);
        play.Run("click Answer1", "wait 0.8");
        Assert.Equal(lines[0], Get<Text>("Question").text);

        // Closing the panel during the answer's fade finishes the answer when it opens again.
        play.Run("click Answer1", "click Exit", "click Table", "wait 0.1");
        Assert.Equal(lines[7], Get<Text>("Question").text);
        Assert.True(Get<Button>("Answer1").enabled);
    }

    [Fact]
    public void QuizSkipsTheStrayLineThatAFinalNewlineLeaves()
    {
        string[] lines = Lines("Inteligence/Inteligense_0");
        // 14 lines plus a final newline split into 15 entries, the last empty; from the block at 7
        // the next index, 14, is that entry, which must be passed over to wrap to 0 without an
        // exception.
        WithFile("Inteligence/Inteligense_1", string.Join("\n", lines.Take(14)) + "\n", () =>
        {
            using var play = AtThePc("Tab2", () => { PlayerPrefs.SetInt("InteligenseFileName", 1); PlayerPrefs.SetInt("InteligenseElementInFile", 7); });
            Assert.Equal(lines[7], Get<Text>("Question").text);
            Assert.DoesNotContain("Exception", play.Run("click Answer1", "wait 0.8"));
            Assert.Equal(lines[0], Get<Text>("Question").text);
        });
    }

    [Fact]
    public void RhymingLinesDraggedIntoOrderRaiseSlangAndBringTheNextQuatrain()
    {
        using var play = AtThePc("Tab3");
        Transform list = Obj("Lines").transform;
        string Order() => string.Concat(list.Cast<Transform>().Select(t => t.name));
        foreach (string name in new[] { "3", "0", "1", "2" }) list.Find(name).SetAsLastSibling();
        play.Run("drag 2 1");
        Assert.Equal("3021", Order());
        play.Run("drag 3 2");
        Assert.Equal("0231", Order());
        play.Run("drag 2 1");
        Assert.Equal("0312", Order());
        float hp = Player.healthPoints;
        // Each drop is checked; until the order is right it costs health.
        for (int i = 0; i < 4 && PlayerPrefs.GetInt("indexRhyming") == 0; i++)
        {
            Transform item = list.Cast<Transform>().First(t => t.name == i.ToString());
            if (item.GetSiblingIndex() != i) play.Run("drag " + i + " " + list.GetChild(i).name);
        }
        Assert.Equal(Lines("Rhyming/Rhyming_0")[4], list.Cast<Transform>().First(t => t.name == "0").GetComponentInChildren<Text>().text);
        Assert.True(PlayerPrefs.GetFloat("slang") > 0 || PlayerPrefs.GetInt("rhyming") > 0);
        Assert.Equal(4, PlayerPrefs.GetInt("indexRhyming"));
        Assert.True(Player.healthPoints <= hp);

        // A new quatrain never starts out solved.
        for (int k = 0; k < 200; k++)
        {
            for (int i = 0; i < 4; i++) list.Find(i.ToString()).SetSiblingIndex(i);
            Get<Rhyming_Script>("RhymingTab").Check();
            Assert.NotEqual("0123", Order());
        }
    }

    [Fact]
    public void DictionPairsClearAWrongOneGrowsTheBarAndTheFourthMistakeSkipsTheBlock()
    {
        using var play = AtThePc("Tab4");
        Image bar = Get<Image>("MistakeBar");
        float energy = Player.Energy;
        play.Run("click Citaty/0", "click Poety/0");
        Assert.True(PlayerPrefs.GetFloat("style") > 0 || PlayerPrefs.GetInt("diction") > 2);
        play.Run("wait 0.05");
        Assert.Null(Interpreter.Find("Citaty/0"));

        play.Run("click Citaty/1", "click Poety/2");
        Assert.Equal(1 / 3f, bar.transform.localScale.x, 3);
        Assert.True(Player.Energy < energy - 0.2f);
        play.Run("click Citaty/1", "click Poety/2", "click Citaty/1", "click Poety/2");
        Assert.Equal(1, bar.transform.localScale.x, 3);
        float hp = Player.healthPoints;
        play.Run("click Citaty/1", "click Poety/2", "wait 0.05");
        Assert.Equal(hp - 0.3f, Player.healthPoints, 3);
        Assert.Equal(8, PlayerPrefs.GetInt("stringIndex"));
        Assert.Equal(Lines("Diction/diction_0")[8], Interpreter.Find("Citaty/0").GetComponentInChildren<Text>().text);

        // Clearing three pairs keeps the block; the fourth moves on, here wrapping to index 0 with
        // four new quotes.
        foreach (int i in new[] { 0, 1, 2 }) play.Run("click Citaty/" + i, "click Poety/" + i);
        play.Run("wait 0.05");
        Assert.Equal(8, PlayerPrefs.GetInt("stringIndex"));
        play.Run("click Citaty/3", "click Poety/3", "wait 0.05");
        Assert.Equal(0, PlayerPrefs.GetInt("stringIndex"));
        Assert.Equal(4, Obj("Citaty").transform.childCount);
    }

    [Fact]
    public void DictionSavesTheFileOfTheShownBlockAcrossTheNextFileAndTheWrap()
    {
        string[] lines = Lines("Diction/diction_0");
        WithFile("Diction/diction_1", string.Join("\n", lines), () =>
        {
            using var play = AtThePc("Tab4", () => PlayerPrefs.SetInt("stringIndex", 8));
            // Starting at file 0, block 8, each fully cleared block moves to file 1 block 0, then
            // block 8, then wraps to file 0 block 0.
            Assert.Equal((0, 8), (PlayerPrefs.GetInt("fileIndex"), PlayerPrefs.GetInt("stringIndex")));
            foreach (var (file, block) in new[] { (1, 0), (1, 8), (0, 0) })
            {
                for (int i = 0; i < 4; i++) play.Run("click Citaty/" + i, "click Poety/" + i);
                play.Run("wait 0.05");
                Assert.Equal((file, block), (PlayerPrefs.GetInt("fileIndex"), PlayerPrefs.GetInt("stringIndex")));
            }
        });
    }

    [Fact]
    public void LoansAddInterestToTheDebtUntilItIsTooHigh()
    {
        using var play = AtThePc("Tab5");
        play.Run("click Get25");
        // Each loan adds interest: 25 gives 26.25 (5%), 50 gives 51.5 (3%), 100 gives 101 (1%); a
        // balance of 45.00 means 20 before the loan.
        Assert.Equal("26.25$", Get<Text>("Dolg").text);
        Assert.Equal("45.00 $", Get<Text>("Money").text);
        play.Run("click Get50", "click Get100");
        Assert.Equal(26.25f + 51.5f + 101f, PlayerPrefs.GetFloat("Dolg"), 2);

        // At 551 the debt is too high: Get100 shows a warning, leaves the debt unchanged, and 1.6
        // s later the amount is shown again.
        PlayerPrefs.SetFloat("Dolg", 551);
        play.Run("click Exit", "click Table", "click Get100");
        Assert.Equal("Слишкм мног долж!", Get<Text>("Dolg").text);
        Assert.Equal(551, PlayerPrefs.GetFloat("Dolg"));
        play.Run("wait 1.6");
        Assert.Equal("551.00$", Get<Text>("Dolg").text);
    }

    [Fact]
    public void DonationsAreDeclinedUnlessTheStorePaysThenTheyCutTheDebt()
    {
        using var play = AtThePc("Tab5");
        play.Run("click Get100", "click Donate30", "click Donate100");
        Assert.Equal(101, PlayerPrefs.GetFloat("Dolg"));
        try
        {
            // Once paid, donations cut the debt by a quarter, a half and all of it: 101 to 75.75
            // to 37.875, shown as 37.88, to 0; the finally sets the store back to declining.
            UnityEngine.Purchasing.StandInStore.PayForTests(true);
            play.Run("click Donate30");
            Assert.Equal(75.75f, PlayerPrefs.GetFloat("Dolg"), 2);
            play.Run("click Donate50");
            Assert.Equal("37.88$", Get<Text>("Dolg").text);
            play.Run("click Donate100");
            Assert.Equal(0, PlayerPrefs.GetFloat("Dolg"));
        }
        finally { UnityEngine.Purchasing.StandInStore.PayForTests(false); }
    }
}
