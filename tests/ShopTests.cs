/*
 * Tests the Magaz shelf and the Home fridge in scene 1: buying spends money and stores each
 * product's count in PlayerPrefs as its name followed by the count, and the fridge lists those
 * counts, heals on eating and decrements them. Tests seed PlayerPrefs directly before entering a
 * room.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShopTests
{

    [Fact]
    public void TheShelfOpensSixProductsAndBuyingOneNeedsMoneyLeftOver()
    {
        using var play = new Play(1);
        play.Run("click Magaz_Map", "click Polki");
        Assert.True(Obj("ShopPanel").activeSelf);
        Assert.Equal(190, Obj("Grid").GetComponent<GridLayoutGroup>().cellSize.x);
        var products = Obj("Grid").GetComponentsInChildren<Item_magazin_produkt>();
        Assert.Equal(6, products.Length);
        Assert.Equal("Price 5", products[0].price.text);
        Assert.Equal("Up", Obj("Abilities").GetComponent<Animator>().state);

        // Two buys at price 5 take money from 20 to 10; a third takes it to 5, and a fourth at
        // exactly the price is refused, so a purchase needs more money than the price.
        play.Run("click Яжка", "click Яжка");
        Assert.Equal("Kupleno Яжка", Get<Text>("Pokupka").text);
        Assert.Equal("Яжка2", PlayerPrefs.GetString("Яжка"));
        Assert.Equal("10.00 $", Get<Text>("Money").text);

        play.Run("click Pззa");
        Assert.Equal("Nima koshtiv", Get<Text>("Pokupka").text);
        play.Run("click Яжка");
        Assert.Equal(5, Player.money);
        play.Run("click Яжка");
        Assert.Equal("Nima koshtiv", Get<Text>("Pokupka").text);
        Assert.Equal(5, Player.money);
        Assert.Equal("Яжка3", PlayerPrefs.GetString("Яжка"));

        play.Run("click ex");
        Assert.False(Obj("ShopPanel").activeSelf);
        // Closing the shop returns the Abilities animator to New State and sets the camera's dreg
        // flag.
        Assert.Equal("New State", Obj("Abilities").GetComponent<Animator>().state);
        Assert.True(Obj("Main Camera").GetComponent<Camera_resolution>().dreg);
    }

    [Fact]
    public void TheFridgeListsBoughtFoodAndEatingItHealsUnlocksThePcAndEmptiesTheFridge()
    {
        using var play = new Play(1);
        PlayerPrefs.SetString("Pззa", "Pззa2");
        PlayerPrefs.SetString("StartPosition", "RefregeratorPos");
        PlayerPrefs.SetFloat("healthPoints", 50);
        PlayerPrefs.SetFloat("Energy", 95);
        play.Run("click Home_Map");
        // The PC is locked first so eating can be seen to unlock it, setting Tab_saves to Tab1 and
        // removing wasZablocheno.
        Obj("PCpanel").GetComponent<PC_Panel_Script>().ZablocheniyaFunk();
        play.Run("click holodilnik");
        Assert.Equal("Квантити: 2", Interpreter.Find("Quantity").GetComponent<Text>().text);
        Assert.False(Obj("EmptyHolodilnik").activeSelf);

        play.Run("click Pззa");
        // Eating at 50 health gives 70, energy caps at 100 from 95, and the count falls from 2 to
        // 1; at 1, eating removes the key and its button and shows EmptyHolodilnik.
        Assert.Equal(70, Player.healthPoints, 1);
        Assert.Equal(100, Player.Energy);
        Assert.Equal("Pззa1", PlayerPrefs.GetString("Pззa"));
        Assert.Equal("Tab1", PlayerPrefs.GetString("Tab_saves"));
        Assert.False(PlayerPrefs.HasKey("wasZablocheno"));

        play.Run("click Pззa");
        Assert.False(PlayerPrefs.HasKey("Pззa"));
        Assert.Null(Interpreter.Find("Pззa"));
        Assert.True(Obj("EmptyHolodilnik").activeSelf);

        play.Run("click FridgeExit");
        Assert.False(Obj("ReFpanel").activeSelf);
        Assert.True(Obj("Holodilnik_off").activeSelf);
    }

    [Fact]
    public void EatingAtFullHealthDoesNothing()
    {
        using var play = new Play(1);
        PlayerPrefs.SetString("Чпсны", "Чпсны1");
        PlayerPrefs.SetString("StartPosition", "RefregeratorPos");
        play.Run("click Home_Map");
        // At 100 health eating is refused, so the count and button stay.
        Player.healthPoints = 100;
        play.Run("click holodilnik", "click Чпсны");
        Assert.Equal("Чпсны1", PlayerPrefs.GetString("Чпсны"));
        Assert.NotNull(Interpreter.Find("Чпсны"));
    }
}
