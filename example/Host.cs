// The host program: it does what the engine does with this game's scene files, builds the scenes and
// prefabs in code, runs frames of 1/30 s and takes a player's typed commands.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Host
{
    public const float FRAME = 1f / 30f;

    /// <summary>Starts the program anew with the given data folder, from the first scene.</summary>
    public static void Boot(string pDataDir)
    {
        EngineHost.Reset();
        Screen.SetResolution(1280, 720, false);
        EngineHost.SetDataPath(Path.GetFullPath(pDataDir));
        TheStringDefine.LINK_STOGE_DATA = Application.persistentDataPath + "/Data.dat";
        Scenes.Register();
        EngineHost.LoadScene(TheStringDefine.SCENE_SLASH);
    }

    /// <summary>Runs one command; false once the player quits.</summary>
    public static bool Execute(string pLine)
    {
        string[] arr = pLine.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (arr.Length == 0) return true;
        switch (arr[0])
        {
            case "wait": Wait(float.Parse(arr[1], CultureInfo.InvariantCulture)); break;
            case "click": Click(arr[1]); break;
            case "tap": Tap(float.Parse(arr[1], CultureInfo.InvariantCulture), float.Parse(arr[2], CultureInfo.InvariantCulture)); break;
            case "key":
                EngineHost.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arr[1], true));
                EngineHost.Frame(FRAME);
                break;
            case "show": Console.Write(Show(arr.Length > 1 ? arr[1] : null)); break;
            case "quit": return false;
            default: Console.WriteLine("Commands: wait S, click NAME, tap X Y, key NAME, show [NAME], quit"); break;
        }
        return true;
    }

    public static void Wait(float pSeconds)
    {
        for (int i = (int)Math.Round(pSeconds / FRAME); i > 0; i--) EngineHost.Frame(FRAME);
    }

    /// <summary>
    /// Invokes onClick of the active Button on the object of that name within a frame, where the
    /// engine's event system would, then runs one frame.
    /// </summary>
    public static bool Click(string pName)
    {
        GameObject go = Find(pName, true);
        if (go == null)
        {
            Console.WriteLine("No active button named " + pName);
            return false;
        }
        EngineHost.Frame(FRAME, () =>
        {
            try { go.GetComponent<Button>().onClick.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        });
        EngineHost.Frame(FRAME);
        return true;
    }

    /// <summary>A mouse press at a world point, through the camera, for one frame.</summary>
    public static void Tap(float x, float y)
    {
        EngineHost.PressMouse(UnityEngine.Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
        EngineHost.Frame(FRAME);
    }

    /// <summary>The first active object of that name (with a Button when asked), depth first.</summary>
    public static GameObject Find(string pName, bool bButton = false)
    {
        foreach (GameObject root in EngineHost.Roots)
        {
            GameObject go = Find(root, pName, bButton);
            if (go != null) return go;
        }
        return null;
    }

    private static GameObject Find(GameObject go, string pName, bool bButton)
    {
        if (!go.activeSelf) return null;
        if (go.name == pName && (!bButton || go.GetComponent<Button>() != null)) return go;
        for (int i = 0; i < go.transform.childCount; i++)
        {
            GameObject found = Find(go.transform.GetChild(i).gameObject, pName, bButton);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The scene name and every active object (or one object's subtree), indented.</summary>
    public static string Show(string pName = null)
    {
        StringBuilder sb = new StringBuilder("scene: " + EngineHost.ActiveScene + "\n");
        if (pName == null)
            foreach (GameObject root in EngineHost.Roots) Show(root, 1, sb);
        else if (Find(pName) is GameObject go) Show(go, 1, sb);
        else sb.Append("no active object named " + pName + "\n");
        return sb.ToString();
    }

    private static void Show(GameObject go, int pDepth, StringBuilder sb)
    {
        if (!go.activeSelf) return;
        sb.Append(new string(' ', 2 * pDepth)).Append(go.name);
        if (go.GetComponentInParent<Canvas>() == null)
            sb.Append(' ').Append(((Vector2)go.transform.position).ToString());
        if (go.GetComponent<Text>() is Text t) sb.Append(" \"").Append(t.text.Replace("\n", "\\n")).Append('"');
        if (go.GetComponent<TextMesh>() is TextMesh tm) sb.Append(" \"").Append(tm.text).Append('"');
        if (go.GetComponent<Image>() is Image im && im.fillAmount < 1f) sb.Append(" fill ").Append(im.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        if (go.GetComponent<Button>() != null) sb.Append(" [button]");
        sb.Append('\n');
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, pDepth + 1, sb);
    }
}
