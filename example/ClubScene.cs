// Scene 1, the club: its door, the battle menu and the battle itself.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static partial class GameScene
{
    static void BuildClub()
    {
    }
}
