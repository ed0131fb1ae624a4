// Scene 1, the game, as the Unity scene would hold it: the town map, the four rooms, the HUD with
// the player's stats, the home with its furniture and panels. The PC panel's tabs, the shop and
// the club are filled in by the other parts of this class.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class GameScene
{
    static GameObject camera, manager, player, map, home, garaj, club, magaz, pcPanel, sofaPanel, fridgePanel, butman, shopPanel;
    static Transform canvas, mainCanvas;

    public static void Build()
    {
        camera = MainCamera();
        camera.Anim("Normal camera", "D", "DrankCamera", "N", "Normal camera");
        canvas = Canvas();
        mainCanvas = Obj("MainCanvas", canvas).Add<Canvas>().transform;
        manager = Obj("Manager");
        player = Obj("PlayerManager");
        map = Obj("Map");
        home = Obj("Home");
        garaj = Obj("Garaj");
        club = Obj("Club");
        magaz = Obj("Magaz");
        Obj("PurchaseManager").AddComponent<PurchaseManager>();

        BuildHud();
        BuildMap();
        BuildHome();
        shopPanel = Obj("ShopPanel", mainCanvas, 0, 0, false);
        GameObject warning = Obj("Preduprejdalka", canvas, 0, 300);
        Label("WarningText", warning.transform, "Сначала отдохни!");
        Thing("ClubDoor", club.transform, -7, 0).Add<DoorClub>("Exit", Spr("club_door"), "Enter", Spr("club_door_open"),
            "ExManager", manager, "pressClip", Clip("press"), "preduprejdalka", warning);
        Thing("MagazDoor", magaz.transform, -7, 0).Add<MagazDoor>("Exit", Spr("shop_door"), "Enter", Spr("shop_door_open"),
            "ExManager", manager, "panelOfProduction", shopPanel, "pressClip", Clip("press"),
            "playerPropertis", mainCanvas.Find("Abilities").gameObject, "level", mainCanvas.Find("LevelPanel").gameObject);
        BuildPcPanel();
        BuildShop();
        BuildClub();
        BuildGaraj();

        Text questionText = Label("questionText", null);
        GameObject panelQuestion = Obj("panelQuestion", canvas);
        questionText.transform.SetParent(panelQuestion.transform, false);
        Button Y = Btn("Y", panelQuestion.transform), N = Btn("N", panelQuestion.transform);
        var ms = manager.Add<ManagerScr>("Map", map, "Home", home, "Garaj", garaj, "Club", club, "Magaz", magaz,
            "mainCanvas", mainCanvas.GetComponent<Canvas>(), "playerManager", player, "panelQuestion", panelQuestion,
            "questionText", questionText, "Y", Y, "N", N, "pressClip", Clip("press"),
            "homeIcon", GameObject.Find("Home_Map"), "magazIcon", GameObject.Find("Magaz_Map"), "clubIcon", GameObject.Find("Club_Map"));
        Set(ms, "quit", Btn("Quit", canvas, ms.Quit), "exitToMenu", Btn("ExitToMenu", canvas, ms.ExitToMenu),
            "SavesKill", Btn("SavesKill", canvas, ms.ClearSaves));
        camera.Add<Camera_resolution>("Room", home.transform.Find("Room").gameObject);
    }

    /// <summary>The stats that PlayerManagerInc shows, its bars and the objects it animates.</summary>
    static void BuildHud()
    {
        Transform hud = Obj("Abilities", mainCanvas).transform;
        hud.gameObject.Anim("New State", "Up", "Up", "Down", "New State");
        Obj("LevelPanel", mainCanvas).Anim("New State", "D", "Down", "U", "New State");
        Text T(string name) => Label(name, hud);
        GameObject A(string name) { GameObject go = Obj(name, hud); go.Anim(); return go; }
        Image Bar(string name) => Obj(name, hud).Add<Image>();
        Text hp = T("Hp"), energy = T("EnergyText");
        hp.gameObject.Anim("New State", "On", "Blink", "Off", "New State");
        energy.gameObject.Anim("New State", "On", "Blink", "Off", "New State");
        player.Add<PlayerManagerInc>("expBar", Bar("expBar"), "energyBar", Bar("energyBar"),
            "Lev", T("Lev"), "Hp", hp, "Intel", T("Intel"), "Genious", T("Genious"), "Rhyming", T("Rhyming"),
            "Diction", T("Diction"), "Money", T("Money"), "EnergyText", energy,
            "animaIncLevel", A("animaIncLevel"), "animaIncInteligence", A("animaIncInteligence"), "animaIncGenius", A("animaIncGenius"),
            "animaIncRhyming", A("animaIncRhyming"), "animaIncDiction", A("animaIncDiction"),
            "HPInc", A("HPInc"), "HPDec", A("HPDec"), "EnergyInc", A("EnergyInc"), "EnergyDec", A("EnergyDec"),
            "MoneyInc", A("MoneyInc"), "MoneyDec", A("MoneyDec"),
            "TalantImagebar", Bar("TalantImagebar"), "InteliganceImageBar", Bar("InteliganceImageBar"),
            "SlangImageBar", Bar("SlangImageBar"), "StyleImageBar", Bar("StyleImageBar"),
            "incClip", Clip("inc"), "decClip", Clip("dec"), "moneyClip", Clip("money"), "touchClip", Clip("touch"),
            "camera", camera);
    }

    /// <summary>A world object that the pointer can hit: sprite, box collider and rigidbody.</summary>
    static GameObject Thing(string name, Transform parent, float x, float y, float w = 2, float h = 2)
    {
        GameObject go = Obj(name, parent, x, y);
        go.Add<SpriteRenderer>("sprite", Spr(name));
        go.AddComponent<PolygonCollider2D>().size = new Vector2(w, h);
        go.AddComponent<Rigidbody2D>();
        return go;
    }

    static void BuildMap()
    {
        Obj("Background", map.transform).Add<SpriteRenderer>("sprite", Spr("town")).gameObject.AddComponent<Beckground>();
        foreach (var (name, x, y) in new[] { ("Home_Map", -6f, 2f), ("Garaj_Map", -2f, -2f), ("Club_Map", 2f, 2f), ("Magaz_Map", 6f, -2f) })
        {
            GameObject b = Obj(name, map.transform, x, y);
            b.Add<SpriteRenderer>("sprite", Spr(name));
            b.AddComponent<BoxCollider2D>().size = new Vector2(3, 3);
            b.AddComponent<Rigidbody2D>();
            b.Add<MapObjects>("Name", name, "defolt", Spr(name), "inArea", Spr(name + "_light"));
        }
        Obj("MapMarcer", canvas).AddComponent<MapMarcer>();
        GameObject road = Obj("CarMap", map.transform);
        road.tag = "Road";
        Transform[] points = { Obj("Point0", road.transform, -8, 0).transform, Obj("Point1", road.transform, 0, 0).transform, Obj("Point2", road.transform, 8, 0).transform };
        GameObject car = Engine.MakePrefab(Obj("Car"));
        car.AddComponent<SpriteRenderer>();
        car.Add<Carobj>("one", Spr("car1"), "two", Spr("car2"), "tree", Spr("car3"), "tag", "Road");
        road.Add<CarMap>("car", car, "points", points);
        for (int i = 0; i < 3; i++) Obj("Tree", map.transform, -7 + 7 * i, 4).Anim().gameObject.AddComponent<TreeMap>();
    }

    static void BuildHome()
    {
        Transform h = home.transform;
        GameObject room = Obj("Room", h);
        room.transform.localScale = new Vector3(30, 10, 1);
        room.Add<SpriteRenderer>("sprite", Spr("home"));
        Vector3[] spots = { new Vector3(-6, -3), new Vector3(-8, -1), new Vector3(-4, -1), new Vector3(-2, -3), new Vector3(2, -3), new Vector3(2, -1), new Vector3(6, -3), new Vector3(6, -1) };
        string[] ids = { "1", "11", "12", "2", "3", "31", "4", "41" };
        Transform[] waypoints = spots.Select((p, i) => Obj("Point" + ids[i], h, p.x, p.y).transform).ToArray();
        GameObject S(string name, bool active = true) { GameObject go = Obj(name, h, 0, 0, active); go.Add<SpriteRenderer>("sprite", Spr(name)); return go; }

        pcPanel = Obj("PCpanel", mainCanvas, 0, 0, false);
        fridgePanel = Obj("ReFpanel", mainCanvas, 0, 0, false);
        sofaPanel = Obj("Sofapanel", mainCanvas, 0, 0, false);
        GameObject info = Obj("InfoPanel", mainCanvas);
        Label("InfoText", info.transform, "Комп - качай скилы. Диван - спи. Холодильник - ешь.");
        info.Add<MenuManager>("ExitButton", Btn("InfoExit", info.transform));

        butman = Obj("Butman", h);
        foreach (string side in new[] { "Idle", "Up", "Down", "Left", "Right" }) Obj(side, butman.transform).Add<SpriteRenderer>("sprite", Spr("butman_" + side));
        Transform b = butman.transform;
        var bm = butman.Add<Butman>("Map", waypoints, "Idle", b.Find("Idle").gameObject, "Up", b.Find("Up").gameObject, "Down", b.Find("Down").gameObject,
            "Left", b.Find("Left").gameObject, "Right", b.Find("Right").gameObject,
            "Holodilnik", S("Holodilnik"), "Holodilnik_off", S("Holodilnik_off"), "Sopha", S("Sopha"), "Sopha_on", S("Sopha_on"),
            "PC_On", S("PC_On"), "PC_Off", S("PC_Off"), "PCpanel", pcPanel, "Sofapanel", sofaPanel, "ReFpanel", fridgePanel,
            "ExManager", manager, "steps", Clip("steps"), "klick", Clip("klick"), "playerManager", player);

        foreach (var (name, x) in new[] { ("Table", -4f), ("Sofa", 2f), ("holodilnik", 6f) })
            Thing(name, h, x, 1).Add<HomeSpriteChanger>("defolt", Spr(name), "inArea", Spr(name + "_light"), "p", pcPanel, "s", sofaPanel, "h", fridgePanel, "st", name);
        Thing("Door", h, -8, 1).Add<Door_Home>("Exit", Spr("door"), "Enter", Spr("door_open"), "ExManager", manager, "butman", butman, "camera", camera, "pressClip", Clip("press"));
        GameObject pc = Thing("PCScr", h, -4, 3.5f, 1, 1);
        pc.tag = "PC";
        pc.Add<PCScr>("defolt", Spr("pc"), "inArea", Spr("pc_light"), "Menu", info);
        GameObject sofaScr = Thing("SofaScr", h, 2, 3.5f, 1, 1);
        sofaScr.tag = "Sofa";
        sofaScr.Add<SofaScr>("defolt", Spr("pillow"), "inArea", Spr("pillow_light"), "Menu", info);
        GameObject chandelier = Thing("2", h, 0, 4, 1, 1);
        chandelier.AddComponent<AudioSource>();
        chandelier.Add<Chandelier>("dzinClip", Clip("dzin"));

        sofaPanel.Add<Sofa>("player", player, "Butman", butman, "camera", camera);
        Set(player.GetComponent<PlayerManagerInc>(), "sofa", sofaPanel, "PC_panel", pcPanel);
    }

    /// <summary>The garage holds the old stats panel, which nothing else uses.</summary>
    static void BuildGaraj()
    {
        Obj("Room", garaj.transform).Add<SpriteRenderer>("sprite", Spr("garaj"));
        Transform panel = Obj("OldStats", garaj.transform).transform;
        Text T(string name) => Label("Old" + name, panel);
        panel.gameObject.Add<PlayerManager>("Lev", T("Lev"), "Exp", T("Exp"), "Hp", T("Hp"), "Intel", T("Intel"),
            "Genious", T("Genious"), "Rhyming", T("Rhyming"), "Diction", T("Diction"));
        GameObject poster = Obj("Poster", garaj.transform);
        poster.Add<Menu>("BGN", Obj("PosterBackground", poster.transform), "bgrn", map.GetComponentInChildren<Beckground>());
    }
}
