// Scene 1, the club: the battle menu (rival, tactic, bars, win chance), the battle itself with its
// timer, scores, icons and result panel, the pause panel, the old opponent picker, and the rival
// prefabs that the battle loads from Resources.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class GameScene
{
    /// <summary>Rivals: prefab name, caption, level and the four skills (average at least 4).</summary>
    static readonly (string name, string caption, int level, float[] skills)[] Rivals =
    {
        ("Shpana", "Шпана с района", 3, new float[] { 4, 4, 4, 4 }),
        ("Bazooka", "Базука", 5, new float[] { 6, 5, 7, 6 }),
        ("Don", "Дон", 9, new float[] { 10, 9, 11, 10 }),
    };

    static void BuildClub()
    {
        club.AddComponent<AudioSource>();
        GameObject anturaj = Obj("ButmanAnturaj", club.transform, 4, -2);
        anturaj.Add<SpriteRenderer>("sprite", Spr("butman_club"));
        Transform ui = Obj("ClubUI", club.transform).transform;
        GameObject warning = canvas.Find("Preduprejdalka").gameObject;
        warning.Anim("New State", "pop", "Pop");

        // Rival, player, judge and shadow prefabs that GamePlay loads by name.
        foreach (var r in Rivals)
        {
            GameObject rival = Obj(r.name);
            rival.Anim("Idle");
            rival.Add<Enamys>("level", r.level, "intelligence", r.skills[0], "genius", r.skills[1], "rhyming", r.skills[2], "diction", r.skills[3]);
            Engine.MakePrefab(rival, "Enamy/" + r.name);
        }
        foreach (string name in new[] { "SpudiPlayerClub", "Sudi", "SHADOW" })
        {
            GameObject figure = Obj(name);
            figure.Anim("Idle");
            Engine.MakePrefab(figure, "Enamy/" + name);
        }

        // The battle menu: rival list, tactic page, bars and texts.
        GameObject menuPanel = Obj("MenuPanel", ui, 0, 0, false);
        ((RectTransform)menuPanel.transform).sizeDelta = new Vector2(1600, 900);
        Image Bar(string name) => Obj(name, menuPanel.transform).Add<Image>();
        GameObject choice = Obj("EnemyChoice", menuPanel.transform);
        ((RectTransform)choice.transform).sizeDelta = new Vector2(1000, 600);
        Transform rivals = Obj("Rivals", Obj("Page", Obj("Content", Obj("Viewport", choice.transform).transform).transform).transform).transform;
        GameObject tactics = Obj("TaktikPanel", choice.transform, 500, 0);
        Text comparison = Label("Comparison", menuPanel.transform);
        Button next = Btn("Next", choice.transform), back = Btn("Back", choice.transform);
        Image[] templates = new Image[3];
        string[] tacticNames = { "Hayping", "Name dropping", "Punchlinening" };
        for (int i = 0; i < 3; i++)
        {
            GameObject t = Engine.MakePrefab(Obj(tacticNames[i]));
            templates[i] = t.Add<Image>("sprite", Spr(tacticNames[i]));
            t.AddComponent<Button>();
            t.Add<Taktika>("name", tacticNames[i], "levelToOpen", i + 1);
            Label("Text", t.transform, tacticNames[i]);
        }
        choice.Add<PanelShoiseEnemy>("comparison", comparison, "playerScript", player, "next", next, "back", back,
            "enamyPanel", rivals.gameObject, "TaktikPanel", tactics);

        Button menu = Btn("Menu", ui, null, "Баттл"), exitMenu = Btn("ExitMenu", ui, null, "X"), go = Btn("Go", menuPanel.transform);
        Button pause = Btn("Pause", ui, null, "II");
        GameObject pausePanel = Obj("PausePanel", ui, 0, 0, false);
        GameObject game = Obj("Game", ui, 0, 0, false);
        ((RectTransform)game.transform).sizeDelta = new Vector2(1600, 800);
        var cm = Obj("Competition", ui).Add<Competition_Manager>("myLevel", Bar("myLevel"), "enamyLevel", Bar("enamyLevel"),
            "myInteligence", Bar("myInteligence"), "enamyInteligence", Bar("enamyInteligence"), "myGenius", Bar("myGenius"),
            "enamyGenius", Bar("enamyGenius"), "myRhyming", Bar("myRhyming"), "enamyRhyming", Bar("enamyRhyming"),
            "myDiction", Bar("myDiction"), "enamyDiction", Bar("enamyDiction"), "сomparison", comparison,
            "attack", Btn("Attack", game.transform, null, "", 0, 0, false), "menu", menu, "exitMenu", exitMenu, "Game", game,
            "Children", game, "menuPanel", menuPanel, "playerManager", player, "taktickArray", templates,
            "parent", tactics, "pojasnenija", Label("Pojasnenija", menuPanel.transform), "go", go, "nextButton", next,
            "mainCamvas", mainCanvas.gameObject, "camera", camera, "Pause", pause, "pausePanel", pausePanel,
            "pricentPobedu", Label("PricentPobedu", menuPanel.transform), "incClip", Clip("inc"), "decClip", Clip("dec"),
            "pr", warning, "butmanAnturaj", anturaj, "scrollBar", Obj("Scrollbar", menuPanel.transform).Add<Scrollbar>(),
            "panelSchoiseEnamy", choice);
        foreach (var r in Rivals)
        {
            Button b = Btn(r.name, rivals, cm.ChoisedEnamy, r.caption);
            Obj("otpizdil", b.transform).Add<Image>("sprite", Spr("star"));
        }

        // The battle.
        Transform g = game.transform;
        game.Anim("New State", "On", "On", "Off", "New State");
        Obj("Start", g, -700, 300);
        Obj("Finish", g, 700, 300);
        GameObject anchor = Obj("Spawn", g, -700, 300);
        var icons = new List<Sprite>();
        for (int i = 0; i < 9; i++) icons.Add(Spr("icon" + i));
        Button Icon(string name)
        {
            GameObject b = Engine.MakePrefab(Obj(name));
            b.tag = "ButtonForGamePlay";
            b.Add<Image>();
            b.AddComponent<id>();
            return b.AddComponent<Button>();
        }
        GameObject Animated(string name, Transform parent) { GameObject o = Obj(name, parent); o.Anim(); return o; }
        GameObject timerFrame = Animated("TimerFrame", ui);
        GameObject scoreP = Animated("ScoreP", ui), scoreE = Animated("ScoreE", ui);
        GameObject over = Obj("GameOverPanel", ui, 0, 0, false);
        Button res = Btn("Res", over.transform, null, "Ещё раз");
        GameObject circle = Engine.MakePrefab(Obj("Circle"));
        circle.Anim();
        GameObject good = Engine.MakePrefab(Obj("GoodEffect"));
        good.AddComponent<GoodEffectDay>();
        var gp = game.Add<GamePlay>("panchText", Label("PanchText", g), "playerScore", Label("PlayerScore", scoreP.transform),
            "enamyScore", Label("EnamyScore", scoreE.transform), "Chain", Label("Chain", ui), "com_manager", cm,
            "player_manager", player.GetComponent<PlayerManagerInc>(), "roundTimer", Label("RoundTimer", timerFrame.transform),
            "prefabButtonA", Icon("IconA"), "prefabButtonP", Icon("IconP"), "parent", anchor.transform, "allImagesIcon", icons,
            "currentTextround", Label("CurrentRound", ui), "punchTextImage", Animated("PunchTextImage", g), "circle", circle,
            "GameOverPanel", over, "flame", Obj("Flame", ui), "voises", Clip("voices"), "beet", Clip("beat"),
            "incAudio", Clip("inc"), "decAudio", Clip("dec"), "outTimeAudio", Clip("out_of_time"), "ScoreP", scoreP, "ScoreE", scoreE,
            "club", club, "pausdebutton", pause, "playerRes", Label("PlayerRes", over.transform), "enamyRes", Label("EnamyRes", over.transform),
            "whoWinner", Label("WhoWinner", over.transform), "gonorar", Label("Gonorar", over.transform),
            "Con", Btn("Con", over.transform, null, "Дальше"), "res", res,
            "goodEffect", good.Add<Image>(), "butmanAnturaj", anturaj, "playerInc", player, "punchButton", menu,
            "mainCanvas", mainCanvas.GetComponent<Canvas>(), "bgnImage", Spr("club_background"));
        res.onClick.AddListener(gp.RestartOfterGameOver);
        pause.onClick.AddListener(gp.PauseGamePlay);
        Btn("Restart", pausePanel.transform, () => { gp.Restart(); cm.PauseFunk(); });
        Btn("Exit", pausePanel.transform, () => { cm.ExitFromMenu(); gp.Exit(); });

        // The old opponent picker, with its dialogue typed on W.
        GameObject picker = Obj("OponentPicker", ui);
        GameObject panel = Obj("ButtelPanel", picker.transform);
        Button[] faces = new Button[3];
        Sprite[] plain = new Sprite[3], chosen = new Sprite[3];
        for (int i = 0; i < 3; i++)
        {
            faces[i] = Btn("Enemy" + (i + 1), panel.transform);
            plain[i] = Spr("enemy" + (i + 1));
            chosen[i] = Spr("enemy" + (i + 1) + "_chosen");
        }
        picker.Add<OponentInButtel>("ButtelMenu", Btn("ButtelMenu", picker.transform), "GoButtel", Btn("GoButtel", panel.transform),
            "ExitPanel", Btn("ExitPanel", panel.transform), "Panel", panel, "EnamysImages", faces,
            "EnamysSpritesDefolts", plain, "EnamysSpritesShosen", chosen, "text", TextFile("Text/Dialog"),
            "textUI", Label("Dialog", picker.transform));
    }
}
