// Scene 1, the shop: its door, the shelf, the product panel, and the fridge panel at home.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class GameScene
{
    static void BuildShop()
    {
    }
}
