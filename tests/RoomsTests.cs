/*
 * Drives scene 1 through Play, where each test gets a fresh game on its own save file, sends
 * click, hover, wait, key and drag commands, then checks scene objects, player stats and
 * PlayerPrefs. Restart builds a new interpreter on the same save file, so tests can check what
 * survives a restart or seed saved values before loading. Butman's Path is also called directly,
 * without a scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class RoomsTests
{

    [Fact]
    public void MapShowsFirstAndAClickedBuildingOpensItsRoomWhichANewRunReopens()
    {
        using var play = new Play(1);
        // Scene 1 opens on the map with MainCanvas hidden; hovering a building swaps in its _light
        // sprite and moves MapMarcer to the mouse position.
        Assert.True(Obj("Map").activeSelf);
        Assert.False(Obj("MainCanvas").activeSelf);
        play.Run("hover Home_Map");
        Assert.Equal("Home_Map_light", Obj("Home_Map").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal((Vector2)Input.mousePosition, (Vector2)Obj("MapMarcer").transform.position);

        play.Run("wait 4.1");
        Assert.Contains(Engine.SceneObjects(), g => g.name == "Car(Clone)");
        Assert.InRange(Obj("Tree").transform.localScale.x, 0.5f, 1f);

        play.Run("click Home_Map");
        Assert.True(Obj("Home").activeSelf);
        Assert.False(Obj("Map").activeSelf);
        Assert.True(Obj("MainCanvas").activeSelf);
        // Entering a room starts the health coroutine and saves the room name under CurrentActiv,
        // which Restart(1) reads to reopen Home instead of the map.
        Assert.True(Player.hpcoroutin_is_runing);
        Assert.Equal("Home", PlayerPrefs.GetString("CurrentActiv"));

        play.Restart(1);
        Assert.True(Obj("Home").activeSelf);
        Assert.False(Obj("Map").activeSelf);
    }

    [Fact]
    public void CarsDriveTheirPointsAndVanish()
    {
        using var play = new Play(1);
        play.Run("wait 0.1");
        GameObject car = Engine.SceneObjects().First(g => g.name == "Car(Clone)");
        // The car taken at 0.1 seconds still exists at 8.0 and is destroyed by 8.3; leaving Home
        // by Door spawns cars again within 0.1 seconds.
        play.Run("wait 7.9");
        Assert.True(car);
        play.Run("wait 0.3");
        Assert.False(car);
        play.Run("click Home_Map", "click Door", "wait 0.1");
        Assert.Contains(Engine.SceneObjects(), g => g.name == "Car(Clone)");
    }

    [Fact]
    public void DoorsGoBackToTheMapStopTheHealthCycleAndSaveHpAndEnergy()
    {
        using var play = new Play(1);
        play.Run("click Home_Map", "wait 1", "click Door");
        Assert.True(Obj("Map").activeSelf);
        // Leaving stops the health coroutine and writes healthPoints and Energy; the later
        // two-second wait shows health no longer drains on the map.
        Assert.False(Player.hpcoroutin_is_runing);
        float hp = Player.healthPoints;
        Assert.Equal(hp, PlayerPrefs.GetFloat("healthPoints"));
        Assert.Equal(Player.Energy, PlayerPrefs.GetFloat("Energy"));
        play.Run("wait 2");
        Assert.Equal(hp, Player.healthPoints);

        play.Run("click Club_Map", "click ClubDoor");
        Assert.True(Obj("Map").activeSelf);
        play.Run("click Magaz_Map", "click MagazDoor");
        Assert.True(Obj("Map").activeSelf);
        Assert.False(Obj("Magaz").activeSelf);
    }

    [Fact]
    public void QuitAndMenuDialogsAskFirstAndClearSavesEmptiesThem()
    {
        using var play = new Play(1);
        // Quit disables the buildings' colliders while its question is open, and N restores them;
        // Y on Quit requests quit with saves kept, while SavesKill deletes them.
        play.Run("click Quit");
        Assert.Equal("Вйти с App?", Get<Text>("questionText").text);
        Assert.False(Obj("Home_Map").GetComponent<BoxCollider2D>().enabled);
        play.Run("click N");
        Assert.False(Obj("panelQuestion").activeSelf);
        Assert.True(Obj("Home_Map").GetComponent<BoxCollider2D>().enabled);

        play.Run("click ExitToMenu", "click Y");
        Assert.Equal(0, Engine.CurrentScene);

        play.Restart(1);
        play.Run("click Quit", "click Y");
        Assert.True(Engine.QuitRequested);
        Assert.True(PlayerPrefs.HasKey("Energy"));

        play.Restart(1);
        play.Run("click SavesKill");
        Assert.False(PlayerPrefs.HasKey("Energy"));
        Assert.False(PlayerPrefs.HasKey("genius"));
    }

    [Fact]
    public void StatsLoadAndDrainInARoomUntilHpZeroMakesTheCameraDrunkAndLocksThePc()
    {
        using var play = new Play(1);
        Assert.Equal("20.00 $", Get<Text>("Money").text);
        Assert.InRange(PlayerPrefs.GetInt("genius"), 1, 2);
        Assert.InRange(PlayerPrefs.GetInt("diction"), 1, 2);
        play.Run("click Home_Map", "wait 1.05");
        // After 1.05 seconds in a room, three drain steps are expected: health 100 - 3 × 0.011 =
        // 99.967 and energy 100 - 3 × 0.01375 ≈ 99.959, to 3 decimals.
        Assert.Equal(100 - 3 * 0.055f / 5, Player.healthPoints, 3);
        Assert.Equal(100 - 3 * 0.055f / 4, Player.Energy, 3);

        // Just under 0.99 and above 0.98 is spent health too.
        PlayerPrefs.SetFloat("healthPoints", 0.985f);
        // The restart loads the saved 0.985, and within 0.1 seconds health is set to 0 and the
        // PC's Tab1 is locked.
        play.Restart(1);
        play.Run("wait 0.1");
        Assert.Equal("DrankCamera", Obj("Main Camera").GetComponent<Animator>().state);
        Assert.Equal(0, Player.healthPoints);
        Assert.Equal("Tab5", PlayerPrefs.GetString("Tab_saves"));
        Assert.False(Get<Button>("Tab1").enabled);
    }

    [Fact]
    public void ClickedFurnitureWalksButmanThereAndOpensItsPanel()
    {
        using var play = new Play(1);
        play.Run("click Home_Map", "hover Table");
        Assert.Equal("Table_light", Obj("Table").GetComponent<SpriteRenderer>().sprite.name);
        // Clicking furniture sets Butman moving; within 3 seconds he stands at Point12, PCpanel is
        // open and StartPosition is PCPos.
        play.Run("click Table");
        Assert.True(Obj("Butman").GetComponent<Butman>().inMovtion);
        play.Run("wait 3");
        Assert.True(Obj("PCpanel").activeSelf);
        Assert.Equal(Obj("Point12").transform.position, Obj("Butman").transform.position);
        Assert.Equal("PCPos", PlayerPrefs.GetString("StartPosition"));
        play.Run("click Exit", "click PCScr", "wait 1");
        Assert.False(Obj("PCpanel").activeSelf);
        play.Run("click holodilnik", "wait 4");
        Assert.True(Obj("ReFpanel").activeSelf);
        Assert.Equal("RefregeratorPos", PlayerPrefs.GetString("StartPosition"));
    }

    [Fact]
    public void ButmanRoutesRunThroughTheCorridor()
    {
        var butman = new Butman();
        // Routes run from the start through corridor points 1 to 4 in the needed direction; with
        // equal start and end 31 the route still goes to 3 and back.
        Assert.Equal(new[] { 11, 1, 2, 3, 4, 41 }, butman.Path(null, 11, 41));
        Assert.Equal(new[] { 41, 4, 3, 2, 1, 12 }, butman.Path(null, 41, 12));
        Assert.Equal(new[] { 31, 3, 3, 31 }, butman.Path(null, 31, 31));
    }

    [Fact]
    public void DoorFromThePcWalksButmanBackAndLeavesForTheMap()
    {
        using var play = new Play(1);
        play.Run("click Home_Map", "click Table", "wait 3", "click Exit", "click Door");
        Assert.False(Obj("PCpanel").activeSelf);
        // Door at the PC first walks Butman back, and only after that walk does the map appear
        // with StartPosition reset to StartPos.
        play.Run("wait 3");
        Assert.True(Obj("Map").activeSelf);
        Assert.Equal("StartPos", PlayerPrefs.GetString("StartPosition"));
    }

    [Fact]
    public void HoverSwingsTheChandelierAtMostEveryTenSecondsAndRightDragMovesTheCamera()
    {
        using var play = new Play(1);
        // Two hovers on object 2 less than ten seconds apart add one force; after 10.1 seconds a
        // hover adds a second.
        play.Run("click Home_Map", "hover 2", "hover Table", "hover 2");
        Assert.Single(Obj("2").GetComponent<Rigidbody2D>().forces);
        play.Run("wait 10.1", "hover Table", "hover 2");
        Assert.Equal(2, Obj("2").GetComponent<Rigidbody2D>().forces.Count);

        // A 200-pixel right drag moves the camera by -200 × 10 / 1080 ≈ -1.852; a -2000 drag would
        // give about 18.52 but stops at 15 - 17.7778 / 2 ≈ 6.11.
        play.Run("rdrag 200");
        Assert.Equal(-200 * 10f / 1080, Obj("Main Camera").transform.position.x, 3);
        play.Run("rdrag -2000");
        Assert.Equal(15 - 17.7778f / 2, Obj("Main Camera").transform.position.x, 2);
    }

    [Fact]
    public void SleepRaisesEnergyUntilHeWakesAndTheSofaCloses()
    {
        using var play = new Play(1);
        PlayerPrefs.SetFloat("Energy", 60);
        play.Run("click Home_Map", "click Sofa", "wait 2.5");
        Assert.True(Obj("Sofapanel").activeSelf);
        float energy = Player.Energy, hp = Player.healthPoints;
        play.Run("wait 0.5");
        // In 0.5 seconds of sleep energy gains about 2 to 4 while health loses 0.05 plus the 0.011
        // drain step; 12 seconds later he wakes near full energy.
        Assert.InRange(Player.Energy - energy, 2 - 0.02f, 4);
        Assert.Equal(hp - 0.05f - 0.011f, Player.healthPoints, 3);
        play.Run("wait 12");
        Assert.InRange(Player.Energy, 99.5f, 100);
        Assert.False(Obj("Sofapanel").activeSelf);
        Assert.True(Obj("Sopha").activeSelf);
    }

    [Fact]
    public void PanelsHideSizesFitAndBackgroundsScaleToTheView()
    {
        using var play = new Play(1);
        Assert.False(Obj("InfoPanel").activeSelf);
        // Backgrounds are scaled to the view, 10 high and 10 × 16 / 9 ≈ 17.78 wide.
        Assert.Equal(new Vector3(10 * 16f / 9, 10, 1), Obj("Background").transform.localScale);
        play.Run("click Home_Map", "click PCScr");
        Assert.True(Obj("InfoPanel").activeSelf);
        play.Run("click InfoExit");
        Assert.False(Obj("InfoPanel").activeSelf);
        play.Run("click Door", "click Garaj_Map");
        Assert.Equal(new Vector3(10 * 16f / 9, 10, 1), Obj("Poster").transform.localScale);
    }

    [Fact]
    public void KeyAAddsExperienceOnTheOldStatsPanel()
    {
        using var play = new Play(1);
        play.Run("click Garaj_Map");
        Assert.Equal("1.00", Get<Text>("OldExp").text);
        play.Run("key A", "key A");
        // OldExp starts at 1.00 and each A press adds 0.35, so two presses show 1.70.
        Assert.Equal("1.70", Get<Text>("OldExp").text);
    }
}
