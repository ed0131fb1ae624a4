// Scene 0, the start menu, as the Unity scene would hold it.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class StartMenuScene
{
    /// <summary>
    /// The camera and canvas come first because every label and button is parented to the canvas;
    /// each button calls a method of the one Start_Menu_Script made just before it.
    /// </summary>
    public static void Build()
    {
        MainCamera();
        Transform canvas = Canvas();

        Text loading = Label("loading", canvas, "Loading...", 0, -400, false);
        var menu = Obj("Menu", canvas).Add<Start_Menu_Script>("loading", loading);
        Btn("StartGameplay", canvas, menu.StartGameplay, "Play", 0, 100);
        Btn("VideoAd", canvas, menu.VideoAd, "Video", 0, 0);
        Btn("ExitApp", canvas, menu.ExitApp, "Exit", 0, -100);

        Text tips = Label("Tips", canvas, "", 0, -300);
        tips.gameObject.Add<TextTest>("textComp", tips, "canvas", canvas.GetComponent<Canvas>(), "textFile", TextFile("Text/Tips"));
    }
}
