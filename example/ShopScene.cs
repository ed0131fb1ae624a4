// Scene 1, the shop: the shelf in the shop room, its product panel, and the fridge panel at home
// that lists the food bought there.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class GameScene
{
    /// <summary>
    /// Fills the shop panel, the shelf in the shop room and the fridge panel, using objects held in
    /// GameScene's static fields such as shopPanel, fridgePanel, player, camera, magaz, butman and
    /// mainCanvas, so all of these must exist before it runs.
    /// </summary>
    static void BuildShop()
    {
        Transform panel = shopPanel.transform;
        Text bought = Label("Pokupka", panel);
        bought.gameObject.Anim("New State", "Y", "Show");
        GameObject grid = Obj("Grid", panel);
        ((RectTransform)grid.transform).sizeDelta = new Vector2(600, 400);
        grid.AddComponent<GridLayoutGroup>();
        grid.Add<Size>("ratio", 3, "offset", 10);

        // MakePrefab takes the product card out of the scene, so it is never woken or found, only
        // copied; Inventar_magazin receives its Button as the template for each card in the grid.
        GameObject product = Engine.MakePrefab(Obj("Product"));
        product.Add<Image>();
        // Local helper: makes a child label with the given name under parent, so each card builds
        // its text fields in one short call.
        Text T(GameObject parent, string name) => Label(name, parent.transform);
        product.Add<Item_magazin_produkt>("itemButton", product.AddComponent<Button>(), "name", T(product, "Name"), "price", T(product, "Price"),
            "Сharacteristic", T(product, "Characteristic"), "image", Obj("Image", product.transform).Add<Image>());
        // The shop's stock, handed to Inventar_magazin as listItems; each entry carries its price
        // and its incHP and incEnergy values, for example Pззa at price 25 with incHP 20 and
        // incEnergy 10.
        var goods = new List<item>
        {
            new item { name = "Яжка", characteristick = "Жареная яжка, сытно и дёшево", avatar = Spr("Яжка"), price = 5, incHP = 6, incEnergy = 4 },
            new item { name = "Ссй Кала", characteristick = "Газировка с сахаром, бодрит", avatar = Spr("Ссй Кала"), price = 8, incHP = 3, incEnergy = 8 },
            new item { name = "PЭpSi", characteristick = "Та же газировка, только синяя", avatar = Spr("PЭpSi"), price = 8, incHP = 3, incEnergy = 9 },
            new item { name = "Бяршнк", characteristick = "Бургер с района", avatar = Spr("Бяршнк"), price = 12, incHP = 10, incEnergy = 5 },
            new item { name = "Чпсны", characteristick = "Хрустят как панчи", avatar = Spr("Чпсны"), price = 6, incHP = 4, incEnergy = 3 },
            new item { name = "Pззa", characteristick = "Целая пицца на вечер", avatar = Spr("Pззa"), price = 25, incHP = 20, incEnergy = 10 },
        };
        // Transform.Find gives null when no child has that name, so mainCanvas must already hold
        // children named Abilities and LevelPanel, or .gameObject throws here and again for the
        // shelf below.
        shopPanel.Add<Inventar_magazin>("AnimationTextPokupki", bought, "AnimationDec", Obj("AnimationDec", panel).Anim().gameObject,
            "playerSettings", player, "camera", camera, "itemPrefab", product.GetComponent<Button>(), "Grid", grid, "listItems", goods,
            "abilitiesPanel", mainCanvas.Find("Abilities").gameObject, "levelPanel", mainCanvas.Find("LevelPanel").gameObject);

        GameObject shelf = Thing("Polki", magaz.transform, 2, 0, 4, 3);
        shelf.AddComponent<AudioSource>();
        // The shelf's close button is made inside the shop panel, so it shows and hides together
        // with that panel.
        shelf.Add<Magazin_Polki>("camera", camera, "Exit", Spr("shelf"), "Enter", Spr("shelf_light"), "panel", shopPanel,
            "ex", Btn("ex", panel, null, "X"), "pressclip", Clip("press"),
            "panelUp", mainCanvas.Find("Abilities").gameObject, "level", mainCanvas.Find("LevelPanel").gameObject);

        // A second prefab card, built like the product card, which the fridge copies for each
        // stored food.
        GameObject food = Engine.MakePrefab(Obj("Food"));
        food.Add<Image>();
        food.Add<Item_Holodilnik_home_produkt>("itemButton", food.AddComponent<Button>(), "nameOfItem", T(food, "FoodName"),
            "quantiny", T(food, "Quantity"), "description", T(food, "Description"), "imageOfItem", Obj("Image", food.transform).Add<Image>());
        Text empty = Label("EmptyHolodilnik", fridgePanel.transform, "Холодильник пуст", 0, 0, false);
        // GetComponent gives null when the component is missing, so butman must already carry a
        // Butman script; the fridge is also handed the shop panel as magazin.
        fridgePanel.Add<Refregarator>("camera", camera, "Exit", Btn("FridgeExit", fridgePanel.transform, null, "X"),
            "itemButtonPrefab", food.GetComponent<Button>(), "gridContent", Obj("FridgeGrid", fridgePanel.transform),
            "butman", butman.GetComponent<Butman>(), "emptyHolodilnik", empty, "player", player, "magazin", shopPanel);
    }
}
