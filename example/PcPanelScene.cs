// Scene 1, the home PC panel: its header and tab buttons, and the five tabs (books, quiz, rhyming,
// diction, bank).
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class GameScene
{
    static GameObject Tab(string name)
    {
        GameObject tab = Obj(name, pcPanel.transform);
        tab.AddComponent<CanvasGroup>();
        return tab;
    }

    static void BuildPcPanel()
    {
        Transform p = pcPanel.transform;
        Text header = Label("Header", p);
        Button exit = Btn("Exit", p, null, "X", 0, 0, false);
        Button tab1 = Btn("Tab1", p, null, "Ум"), tab2 = Btn("Tab2", p, null, "ТалЭнт"), tab3 = Btn("Tab3", p, null, "СлЭнг"),
            tab4 = Btn("Tab4", p, null, "Стайл"), tab5 = Btn("Tab5", p, null, "Бенк");
        GameObject genius = Tab("GeniusTab"), inteligense = Tab("InteligenseTab"), rhyming = Tab("RhymingTab"),
            diction = Tab("DictionTab"), bank = Tab("BankTab");

        // Books: an entry is Image + Genius_Item > Body > Time (Text) > Read (Button) > progress.
        GameObject book = Engine.MakePrefab(Obj("BookItem"));
        Image bookImage = book.Add<Image>();
        Text time = Label("Time", Obj("Body", book.transform).transform);
        Button read = Btn("Read", time.transform, null, "Читать");
        Image progress = Obj("progress", read.transform).Add<Image>();
        book.Add<Genius_Item>("item", bookImage, "read", read, "name", Label("Title", book.transform), "progressBar", progress);
        genius.Add<Genius_Script>("Genius_Prefab", bookImage, "Parent", Obj("Books", genius.transform), "playerManager", player, "press", Clip("page"));

        // Quiz: a question and six answer buttons.
        Button[] answers = new Button[6];
        for (int i = 0; i < 6; i++) answers[i] = Btn("Answer" + (i + 1), inteligense.transform);
        inteligense.Add<Inteligense_Script>("Question", Label("Question", inteligense.transform), "Answerbuttons", answers, "playermanager", player);

        // Rhyming: four draggable lines in a vertical list under the tab.
        GameObject list = Obj("Lines", rhyming.transform);
        ((RectTransform)list.transform).sizeDelta = new Vector2(600, 300);
        list.Add<VerticalLayoutGroup>("spacing", 10f);
        GameObject[] lines = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            lines[i] = Obj("Line" + (i + 1), list.transform);
            lines[i].Add<LayoutElement>("preferredHeight", 60f);
            lines[i].AddComponent<CanvasGroup>();
            Label("Text", lines[i].transform);
            lines[i].Add<Item_Ryming_Dreg_Drop>("Parent", list);
        }
        rhyming.Add<Rhyming_Script>("items", lines, "player", player);

        // Diction: quotes and authors in two grids, a mistake bar.
        GameObject pair = Engine.MakePrefab(Btn("Pair", null).gameObject);
        GameObject quotes = Obj("Citaty", diction.transform), authors = Obj("Poety", diction.transform);
        quotes.AddComponent<GridLayoutGroup>();
        authors.AddComponent<GridLayoutGroup>();
        diction.Add<Diction_Script>("playerManager", player, "prefabButton", pair.GetComponent<Button>(), "PanelCitat", quotes,
            "Panelpoetov", authors, "bar", Obj("MistakeBar", diction.transform).Add<Image>());

        // Bank: loans and donations.
        Text dolg = Label("Dolg", bank.transform);
        var bankScript = bank.Add<Bank>("Dolg", dolg, "player", player);
        var store = GameObject.Find("PurchaseManager").GetComponent<PurchaseManager>();
        Set(bankScript, "Get25", Btn("Get25", bank.transform, () => bankScript.GetMoney(25)),
            "Get50", Btn("Get50", bank.transform, () => bankScript.GetMoney(50)),
            "Get100", Btn("Get100", bank.transform, () => bankScript.GetMoney(100)),
            "Donate30", Btn("Donate30", bank.transform, () => store.BuyConsumable("button25")),
            "Donate50", Btn("Donate50", bank.transform, () => store.BuyConsumable("button50")),
            "Donate100", Btn("Donate100", bank.transform, () => store.BuyConsumable("button100")));

        pcPanel.Add<PC_Panel_Script>("header", header, "hsc", GameObject.Find("Table").GetComponent<HomeSpriteChanger>(),
            "Exit", exit, "btn", butman, "Tab_Inteligense", tab2, "Tab_Genius", tab1, "Tab_Rhyming", tab3, "Tab_Diction", tab4,
            "Tab_Bank", tab5, "genius", genius, "inteligense", inteligense, "rhyming", rhyming, "diction", diction, "bank", bank,
            "camera", camera, "playerManager", player, "Genius", genius);
    }
}
