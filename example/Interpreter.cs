// The example's command interpreter, the same one the tests call. Each command is followed by at
// least one frame of the engine stand-in:
//   click NAME      a Button's onClick (if it can take the click), else a left click on a world object;
//                   NAME may be PARENT/NAME, or a button's caption or sprite
//   hover NAME      moves the pointer onto NAME
//   drag NAME ONTO  drags the UI item NAME into ONTO's slot
//   rdrag DX        drags the camera with the right button by DX pixels
//   key K           presses key K for one frame
//   wait SECONDS    runs frames for that much game time
//   show [NAME]     every active Text, or NAME's state, text and sprite
//   quit            quits the game
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Interpreter
{
    static readonly Vector3 ScreenCenter = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);

    /// <summary>A fresh engine with both scenes registered; scene startScene is built and run for one frame.</summary>
    public Interpreter(int startScene = 0)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Engine.Reset();
        Engine.SetSceneBuilder(0, StartMenuScene.Build);
        Engine.SetSceneBuilder(1, GameScene.Build);
        Engine.LoadScene(startScene);
        Engine.Frame();
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string arg = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click": Click(arg); break;
            case "hover": PointAt(arg); break;
            case "drag": Drag(words[1], words[2]); break;
            case "rdrag": RightDrag(float.Parse(arg, CultureInfo.InvariantCulture)); break;
            case "key":
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
                break;
            case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); return;
            case "show": Show(arg); break;
            case "quit": Application.Quit(); return;
            default: Console.WriteLine("unknown command: " + words[0]); return;
        }
        Engine.Frame();
    }

    public void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep));
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// The active object named name or name(Clone) ("PARENT/NAME" also names its parent), else the
    /// button whose caption or sprite is name; one with a Button that can take a click comes first.
    /// </summary>
    public static GameObject Find(string name)
    {
        var all = Named(name);
        return all.FirstOrDefault(g => g.GetComponent<Button>() is Button b && CanClick(b))
            ?? all.FirstOrDefault(g => g.GetComponent<Button>() != null)
            ?? all.FirstOrDefault(g => g.GetComponent<Collider2D>() != null)
            ?? all.FirstOrDefault();
    }

    static System.Collections.Generic.List<GameObject> Named(string name)
    {
        string parent = name.Contains('/') ? name.Substring(0, name.IndexOf('/')) : null;
        name = parent == null ? name : name.Substring(parent.Length + 1);
        var named = Engine.SceneObjects().Where(g => g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)")
            && (parent == null || g.transform.parent?.name == parent)).ToList();
        // Buttons made from one prefab share a name: such a button can be named by its caption or sprite.
        return named.Count > 0 ? named : Engine.SceneObjects().Where(g => g.activeInHierarchy && g.GetComponent<Button>() != null
            && (g.GetComponentInChildren<Text>()?.text == name || g.GetComponent<Image>()?.sprite?.name == name)).ToList();
    }

    static bool CanClick(Button b)
    {
        if (!b.isActiveAndEnabled || !b.interactable) return false;
        for (Transform t = b.transform; t != null; t = t.parent)
        {
            CanvasGroup g = t.GetComponent<CanvasGroup>();
            if (g != null && !g.blocksRaycasts) return false;
        }
        return true;
    }

    void Click(string name)
    {
        GameObject target = Find(name);
        if (target == null) { Console.WriteLine("no object " + name); return; }
        Button button = target.GetComponent<Button>();
        if (button == null)
        {
            PointAt(name);
            Input.PressMouse(0);
            Engine.Frame();
            Input.ReleaseMouse(0);
            return;
        }
        EventSystem.current.SetSelectedGameObject(target);
        if (!CanClick(button)) { Console.WriteLine(name + " takes no click"); return; }
        try { button.onClick.Invoke(); }
        catch (Exception e) { Engine.LogException(e); }
    }

    static void PointAt(string name)
    {
        GameObject target = Find(name);
        if (target == null) Console.WriteLine("no object " + name);
        else Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
    }

    void Drag(string name, string onto)
    {
        GameObject item = Named(name).FirstOrDefault(g => g.GetComponent<IBeginDragHandler>() != null);
        GameObject slot = item == null ? null : item.transform.parent.Find(onto)?.gameObject;
        if (item == null || slot == null) { Console.WriteLine("no object " + (item == null ? name : onto)); return; }
        bool down = slot.transform.GetSiblingIndex() > item.transform.GetSiblingIndex();
        var data = new PointerEventData(EventSystem.current) { position = item.transform.position };
        Input.mousePosition = data.position;
        foreach (IBeginDragHandler h in item.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data);
        Engine.Frame();
        // Just past the slot's centre, on the side the item comes from: it lands in that slot.
        data.position = slot.transform.position + new Vector3(0, down ? -1 : 1, 0);
        Input.mousePosition = data.position;
        foreach (IDragHandler h in item.GetComponents<IDragHandler>()) h.OnDrag(data);
        Engine.Frame();
        foreach (IEndDragHandler h in item.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
    }

    void RightDrag(float dx)
    {
        Input.mousePosition = ScreenCenter;
        Input.PressMouse(1);
        Engine.Frame();
        Input.mousePosition = ScreenCenter + new Vector3(dx, 0, 0);
        Engine.Frame();
        Input.ReleaseMouse(1);
    }

    static void Show(string name)
    {
        if (name == "")
        {
            // In hierarchy order, so that lists show in their sibling order.
            foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null))
                foreach (Text t in root.GetComponentsInChildren<Text>())
                    Console.WriteLine("[" + (t.transform.parent != null ? t.transform.parent.name + "/" : "") + t.name + "] " + t.text);
            return;
        }
        GameObject target = Named(name).FirstOrDefault() ?? Engine.SceneObjects().FirstOrDefault(g => g.name == name || g.name == name + "(Clone)");
        if (target == null) { Console.WriteLine("no object " + name); return; }
        Text text = target.GetComponentsInChildren<Text>(true).FirstOrDefault();
        Sprite sprite = target.GetComponent<SpriteRenderer>()?.sprite ?? target.GetComponent<Image>()?.sprite;
        Console.WriteLine(name + ": " + (target.activeInHierarchy ? "active" : "inactive")
            + (text != null ? ", text \"" + text.text + "\"" : "") + (sprite != null ? ", sprite " + sprite.name : ""));
    }
}
