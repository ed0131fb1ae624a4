// Scene 1, the game, as the Unity scene would hold it.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class GameScene
{
    public static void Build()
    {
        MainCamera();
        Canvas();
    }
}
