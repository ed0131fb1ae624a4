/*
 * Drives the club battle of scene 1 through Play's text commands (click, wait, key) and checks the
 * outcome in scene objects, static Player fields, Time.timeScale and PlayerPrefs. The helpers
 * build on each other. InTheMenu can store four skill levels and restart so they apply, then opens
 * the battle menu. InARound calls it with level 12, starts a match against Don with Hayping and
 * waits for a round of the wanted kind. ClickIcon polls until an icon is present before clicking
 * it. Private GamePlay score fields are read through Field and set by reflection to force a
 * result.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ClubTests
{
    static GamePlay Battle => Obj("Game").GetComponent<GamePlay>();
    /// <summary>
    /// Reads a private int field of the current battle by name; a misspelt name makes GetField
    /// return null and GetValue throw.
    /// </summary>
    static int Field(string name) => (int)typeof(GamePlay).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Battle);

    /// <summary>Scene 1 in the club with the given skills, the battle menu open.</summary>
    static Play InTheMenu(int skill = 0)
    {
        var play = new Play(1);
        // The levels are written after the Play exists, so scene 1 is restarted to load them; with
        // skill 0 nothing is stored or restarted.
        if (skill > 0) foreach (string s in new[] { "intelligence", "genius", "rhyming", "diction" }) PlayerPrefs.SetInt(s, skill);
        if (skill > 0) play.Restart(1);
        play.Run("click Club_Map", "click Menu");
        return play;
    }

    /// <summary>Waits for an icon with that id and clicks it by its sprite, as a player would.</summary>
    static void ClickIcon(Play play, int icon)
    {
        // Polls in 0.02 s steps, at most 2000 of them (40 s), until a component of type id with
        // that ID sits under Game; if none appears the click is tried anyway.
        for (int i = 0; i < 2000 && Obj("Game").GetComponentsInChildren<id>().All(b => b.ID != icon); i++) play.Run("wait 0.02");
        play.Run("click icon" + icon);
    }

    /// <summary>A strong player against Don with Hayping, in the first round of the wanted kind (attack or defence).</summary>
    static Play InARound(string kind)
    {
        var play = InTheMenu(12);
        play.Run("click Don", "click Hayping", "click Go");
        // Waits in 1 s steps, at most 200, for the timer text to start with the kind, then 4 s
        // more; if the kind never comes, the caller gets whatever round is running.
        for (int i = 0; i < 200 && !Get<Text>("RoundTimer").text.StartsWith(kind); i++) play.Run("wait 1");
        play.Run("wait 4");
        return play;
    }

    [Fact]
    public void TheMenuShowsStarsBarsAndWinChanceSlidesAndGoesOnlyWithRivalAndTactic()
    {
        using var play = new Play(1);
        PlayerPrefs.SetString("DonStar", "Star");
        play.Run("click Club_Map", "click Menu");
        Assert.True(Obj("MenuPanel").activeSelf);
        Assert.False(Obj("MainCanvas").activeSelf);
        Assert.False(Player.hpcoroutin_is_runing);
        Assert.True(Obj("Don").transform.Find("otpizdil").gameObject.activeSelf);
        Assert.False(Obj("Shpana").transform.Find("otpizdil").gameObject.activeSelf);

        // Go with neither rival nor tactic, and below after Bazooka alone, must leave Game
        // inactive; only Shpana with Punchlinening at the end starts it.
        play.Run("click Go");
        Assert.False(Obj("Game").activeSelf);
        play.Run("click Bazooka");
        Assert.Equal("Базука", Get<Text>("Comparison").text);
        // The level bar is scaled to level / 5, so level 3 gives an x scale of 0.6, compared to
        // three decimals.
        Assert.Equal(Player.level / 5f, Obj("myLevel").transform.localScale.x, 3);
        Assert.StartsWith("шаНсы на победу: ", Get<Text>("PricentPobedu").text);
        play.Run("click Next");
        Assert.Equal(-250, Obj("EnemyChoice").transform.localPosition.x);
        play.Run("click Back");
        Assert.Equal(0, Obj("EnemyChoice").transform.localPosition.x);
        play.Run("click Go");
        Assert.False(Obj("Game").activeSelf);
        play.Run("click Hayping");
        Assert.StartsWith("Тяжёлые комбух", Get<Text>("Pojasnenija").text);

        play.Run("click ExitMenu");
        Assert.False(Obj("MenuPanel").activeSelf);
        Assert.True(Player.hpcoroutin_is_runing);
        Assert.True(Obj("MainCanvas").activeSelf);

        play.Run("click Menu", "click Shpana", "click Punchlinening", "click Go");
        Assert.True(Obj("Game").activeSelf);
        Assert.False(Obj("MenuPanel").activeSelf);
    }

    [Fact]
    public void TheMenuStaysShutWhenTiredAndPops()
    {
        using var play = new Play(1);
        PlayerPrefs.SetFloat("Energy", 3);
        play.Run("click Club_Map", "click Menu");
        Assert.False(Obj("MenuPanel").activeSelf);
        Assert.Equal("Pop", Obj("Preduprejdalka").GetComponent<Animator>().state);
    }

    [Fact]
    public void WinChanceUsesTheTrueAverageOfBothSides()
    {
        using var play = new Play(1);
        // Skills 2, 2, 2, 1 average 7 / 4 = 1.75, and 10, 10, 10, 9 below average 39 / 4 = 9.75;
        // each set is loaded by a restart before Shpana is picked, and the chance shows one
        // decimal.
        foreach (var (skill, value) in new[] { ("intelligence", 2), ("genius", 2), ("rhyming", 2), ("diction", 1) }) PlayerPrefs.SetInt(skill, value);
        play.Restart(1);
        play.Run("click Club_Map", "click Menu", "click Shpana");
        Assert.Equal("шаНсы на победу: 56.3%", Get<Text>("PricentPobedu").text);

        foreach (var (skill, value) in new[] { ("intelligence", 10), ("genius", 10), ("rhyming", 10), ("diction", 9) }) PlayerPrefs.SetInt(skill, value);
        play.Restart(1);
        play.Run("click Club_Map", "click Menu", "click Shpana");
        Assert.Equal("шаНсы на победу: 41.0%", Get<Text>("PricentPobedu").text);
    }

    [Fact]
    public void AWholeMatchRunsFourRoundsToItsResultAndPaysTheFee()
    {
        using var play = InTheMenu();
        play.Run("click Shpana", "click Next", "click Hayping", "click Go", "wait 1");
        // Far more misses than landed points is a loss, however large the gap.
        typeof(GamePlay).GetField("proebalPlrScr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Battle, 1000);
        // Either label is accepted, so the test holds whichever side opens; one second in, the
        // countdown reads 2.
        Assert.Matches("^(You attack|Protect your anus): 2$", Get<Text>("RoundTimer").text);
        // The waits add up: about 6.5 s in, the counter reads round 1, 62 s later round 2, and 200
        // s more reaches the end of round four.
        play.Run("wait 3.5");
        Assert.Equal("Round: 1/4", Get<Text>("CurrentRound").text);
        play.Run("wait 2");
        Assert.NotEmpty(Obj("Game").GetComponentsInChildren<id>());
        Assert.Equal("podskazka", Obj("Game").transform.Find("podskazka").name);
        play.Run("wait 62");
        Assert.Equal("Round: 2/4", Get<Text>("CurrentRound").text);
        play.Run("wait 200");
        Assert.True(Obj("GameOverPanel").activeSelf);
        // Gonorar shows the fee followed by $; the balance check takes the money before the match
        // to be 20, and a loss pays 60 to 79.
        int fee = int.Parse(Get<Text>("Gonorar").text.TrimEnd('$'));
        Assert.Equal(20 + fee, Player.money);
        Assert.InRange(fee, 60, 79);
        Assert.False(PlayerPrefs.HasKey("ShpanaStar"));

        play.Run("click Con");
        Assert.False(Obj("Game").activeSelf);
        Assert.True(Obj("MainCanvas").activeSelf);
        Assert.True(Obj("Menu").activeSelf);
        Assert.True(Player.hpcoroutin_is_runing);
    }

    [Fact]
    public void AWinPaysMoreAndSavesTheRivalsStar()
    {
        using var play = InTheMenu();
        play.Run("click Don", "click Hayping", "click Go", "wait 200");
        // Set 200 s into the match, 1000 landed points make the result 70 s later a win paying 200
        // to 299 and saving Don's star.
        typeof(GamePlay).GetField("zashloPlrScr", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Battle, 1000);
        play.Run("wait 70");
        Assert.StartsWith("Победа", Get<Text>("WhoWinner").text);
        Assert.InRange(int.Parse(Get<Text>("Gonorar").text.TrimEnd('$')), 200, 299);
        Assert.Equal("Star", PlayerPrefs.GetString("DonStar"));

        play.Run("click Res");
        Assert.False(Obj("GameOverPanel").activeSelf);
        Assert.Equal("<color=green>0</color> / <color=red>0</color>", Get<Text>("PlayerScore").text);
    }

    [Fact]
    public void ACompletedAttackPatternBuildsAChainThatAPlainPressBanks()
    {
        using var play = InARound("You attack");
        // 3, 1, 3 completes an attack pattern: the chain lands between 6 + 6 and 6 + 11 and is
        // shown in the Chain text.
        foreach (int icon in new[] { 3, 1, 3 }) ClickIcon(play, icon);
        int chain = Field("chainScoreHaping");
        Assert.InRange(chain, 6 + 6, 6 + 11);
        Assert.Equal(chain.ToString(), Get<Text>("Chain").text);
        // A plain press, icon 4, banks the chain into zashloPlrScr and resets it; with integer
        // division a chain of 12 must give 1 + 12 * 86 / 100 = 11 up to 14 points.
        ClickIcon(play, 4);
        Assert.Equal(0, Field("chainScoreHaping"));
        Assert.InRange(Field("zashloPlrScr"), 1 + chain * 86 / 100, 2 + chain);
    }

    [Fact]
    public void AForbiddenAttackPatternCostsThePlayerAndFeedsTheRival()
    {
        using var play = InARound("You attack");
        int rival = Field("zashloEnyScr");
        // 8, 2, 5 is forbidden: the player drops to -2 and the rival's landed score grows by 3.
        foreach (int icon in new[] { 8, 2, 5 }) ClickIcon(play, icon);
        Assert.Equal(-2, Field("zashloPlrScr"));
        Assert.Equal(rival + 3, Field("zashloEnyScr"));
    }

    [Fact]
    public void AFullDefencePatternBlocksTheRivalAndPaysTheAverage()
    {
        using var play = InARound("Protect");
        int blocked = Field("proebalEnyScr");
        // Two 7s complete the defence: 12 points for the player and at least 3 more blocked rival
        // points; a following 8 leaves proebalPlrScr at 3.
        foreach (int icon in new[] { 7, 7 }) ClickIcon(play, icon);
        Assert.Equal(12, Field("zashloPlrScr"));
        Assert.True(Field("proebalEnyScr") >= blocked + 2 + 1);
        ClickIcon(play, 8);
        Assert.Equal(3, Field("proebalPlrScr"));
    }

    [Fact]
    public void EachRivalStreakShowsItsChainBeforeItIsBanked()
    {
        using var play = InARound("Protect");
        GameObject chain = Obj("Chain");
        int streaks = 0;
        // Counts rising edges of Chain, inactive before a 0.5 s wait and active after, over at
        // most 300 s; two edges mean two separate rival streaks were shown.
        for (int i = 0; i < 600 && streaks < 2; i++)
        {
            bool before = chain.activeSelf;
            play.Run("wait 0.5");
            if (chain.activeSelf && !before) streaks++;
        }
        Assert.Equal(2, streaks);
    }

    [Fact]
    public void PauseFreezesTheBattleAndItsPanelRestartsOrLeaves()
    {
        using var play = InTheMenu();
        // Pause after 6 s sets the time scale to 0, and the round timer text must not change
        // through a 3 s wait.
        play.Run("click Shpana", "click Hayping", "click Go", "wait 6", "click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Obj("PausePanel").activeSelf);
        string timer = Get<Text>("RoundTimer").text;
        play.Run("wait 3");
        Assert.Equal(timer, Get<Text>("RoundTimer").text);

        // Restart sets the time scale back to 1 and resets the match: the round counter is blank
        // until 4.5 s later it reads round 1.
        play.Run("click Restart");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Obj("PausePanel").activeSelf);
        Assert.Equal("", Get<Text>("CurrentRound").text);
        play.Run("wait 4.5");
        Assert.Equal("Round: 1/4", Get<Text>("CurrentRound").text);

        play.Run("click Pause", "click Exit", "wait 1.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Obj("Game").activeSelf);
        Assert.False(Obj("PausePanel").activeSelf);
        Assert.True(Obj("Menu").activeSelf);
    }

    [Fact]
    public void ThePickerTogglesSwapsPortraitsAndTypesTheDialogueOnW()
    {
        using var play = new Play(1);
        play.Run("click Club_Map");
        Assert.False(Obj("ButtelPanel").activeSelf);
        play.Run("click ButtelMenu");
        Assert.True(Obj("ButtelPanel").activeSelf);
        Assert.False(Obj("ButtelMenu").activeSelf);
        play.Run("click Enemy2");
        Assert.Equal("enemy2_chosen", Obj("Enemy2").GetComponent<Image>().sprite.name);
        Assert.Equal("enemy1", Obj("Enemy1").GetComponent<Image>().sprite.name);

        // The expected text is the dialogue resource's first line; after W and 0.1 s only a
        // shorter prefix is typed, after 1 s more the whole line.
        string line = Resources.Load<TextAsset>("Text/Dialog").text.Split('\n')[0];
        play.Run("key W", "wait 0.1");
        Assert.True(line.StartsWith(Get<Text>("Dialog").text) && Get<Text>("Dialog").text.Length < line.Length);
        play.Run("wait 1");
        Assert.Equal(line, Get<Text>("Dialog").text);
        play.Run("click ExitPanel");
        Assert.False(Obj("ButtelPanel").activeSelf);
        Assert.True(Obj("ButtelMenu").activeSelf);
    }
}
