/*
 * Tests the start menu in scene 0: ad calls are logged to the console, which Play captures, and
 * the Tips text types random lines from the Text/Tips resource.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StartMenuTests
{
    [Fact]
    public void StartRequestsAdsAndStartGameplayDestroysThemAndLoadsTheGameAfterThreeSeconds()
    {
        using var play = new Play();
        Assert.Contains("Ads: banner loaded", play.Output);
        Assert.Contains("Ads: interstitial loaded", play.Output);
        Text loading = Play.Get<Text>("loading");
        play.Run("wait 0.5");
        float alpha = loading.color.a;
        play.Run("wait 0.7");
        // The loading text's alpha differs between 0.5 and 1.2 seconds, to 2 decimals.
        Assert.NotEqual(alpha, loading.color.a, 2);

        string clicked = play.Run("click StartGameplay");
        Assert.Contains("Ads: interstitial destroyed", clicked);
        Assert.Contains("Ads: banner destroyed", clicked);
        Assert.True(Interpreter.Find("loading").activeInHierarchy);

        // StartGameplay loads scene 1 three seconds after the click: still scene 0 at 2.8, scene 1
        // at 3.0.
        play.Run("wait 2.8");
        Assert.Equal(0, Engine.CurrentScene);
        play.Run("wait 0.2");
        Assert.Equal(1, Engine.CurrentScene);
    }

    [Fact]
    public void VideoAdShowsAnInterstitial()
    {
        using var play = new Play();
        Assert.Contains("Ads: interstitial shown", play.Run("click VideoAd"));
    }

    [Fact]
    public void ExitAppEndsTheProgram()
    {
        using var play = new Play();
        System.Console.SetIn(new System.IO.StringReader("click ExitApp\nshow\n"));
        int before = play.Output.Length;
        // Main reads commands from console input; after ExitApp the following show prints no
        // [Tips], so nothing runs once quit is requested.
        Program.Main();
        Assert.True(Engine.QuitRequested);
        Assert.DoesNotContain("[Tips]", play.Output.Substring(before));
    }

    [Fact]
    public void TipsTypeARandomLineLetterByLetterAndClearLater()
    {
        using var play = new Play();
        string[] lines = Resources.Load<TextAsset>("Text/Tips").text.Split('\n');
        Text tips = Play.Get<Text>("Tips");
        play.Run("wait 0.3");
        string typed = tips.text;
        // At 0.3 seconds two to eight letters are typed as the start of one tips line; by 16.3
        // seconds that line has been cleared and another begun.
        Assert.InRange(typed.Length, 2, 8);
        string line = System.Array.Find(lines, l => l.StartsWith(typed));
        Assert.NotNull(line);
        play.Run("wait 1");
        Assert.True(tips.text.Length > typed.Length);
        Assert.StartsWith(tips.text.TrimEnd(), line);
        play.Run("wait 15");
        Assert.True(tips.text.Length < 40, "the typed line was cleared and a new one begun");
        play.Run("wait 0.5");
        Assert.Contains(lines, l => tips.text.Trim().Length > 0 && l.StartsWith(tips.text.TrimEnd()));
    }
}
