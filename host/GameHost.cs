// The host example's engine part: starts the server stand-in, registers the scenes, runs frames and turns
// typed lines (click, touch, send, press, wait, show, quit) into the engine's input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;

public class GameHost
{
    const float FrameTime = 1f / 30f;
    public GameServer.LocalServer Server;

    public void Start(string prefsFile)
    {
        // Binding to port 0 lets the system choose a free loopback port. The listener is stopped
        // at once, so only the port number is kept for the local server.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        Server = new GameServer.LocalServer(port);
        // Each entry maps a host name to an address with '=', and entries are separated by ';'.
        // Both the lobby host (given with its port) and the levels host point at the local
        // server's loopback port.
        Environment.SetEnvironmentVariable("GAME_HOSTS", "lobby.example:8080=127.0.0.1:" + port + ";levels.example=127.0.0.1:" + port);
        PlayerPrefs.FilePath = prefsFile;
        EngineLoop.RegisterScene(1, "Menu", "MainMenu");
        EngineLoop.RegisterScene(2, "Level", "Game");
        EngineLoop.RegisterScene(3, "Map", "MainMenu");
        Application.LoadLevel(1);
        // The scene loads in the first frame; its scripts start in the second.
        Frame();
        Frame();
    }

    public void Stop()
    {
        PlayerPrefs.Save();
        Server.Stop();
    }

    public void Frame() => EngineLoop.Step(FrameTime);

    public void Wait(float seconds)
    {
        // Runs whole frames until the counted time reaches the request. For example, 0.05 runs two
        // frames (t = 0 and t ≈ 0.033), and zero or a negative time runs none.
        for (float t = 0; t < seconds; t += FrameTime) Frame();
    }

    // Runs one typed line; false on quit.
    public bool Execute(string line)
    {
        // Empty entries are dropped, so repeated spaces don't create words and a blank line
        // returns without running a frame.
        var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        // The rest of the line keeps its inner spaces, so "click Menu/Play Button" passes the
        // whole path to Find.
        string rest = line.Trim().Substring(words[0].Length).Trim();
        // Commands that give input break out of the switch and then run one frame so the engine
        // reacts. Quit, wait, show and unknown words return before that frame.
        switch (words[0])
        {
            case "quit": return false;
            case "wait": Wait(float.Parse(rest, CultureInfo.InvariantCulture)); return true;
            case "show": Console.Write(Show()); return true;
            case "press": GUILayout.Press(rest); break;
            case "click": Send(Find(rest), "OnClick", null); break;
            // Send takes an object path and a method name. Any words after those two are joined
            // with single spaces into one string argument; with no such words the argument is
            // null.
            case "send": Send(Find(words[1]), words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            case "touch": Touch(words.Skip(1).Select(int.Parse).ToArray()); break;
            default: Console.WriteLine("unknown command: " + words[0]); return true;
        }
        Frame();
        return true;
    }

    static void Send(GameObject go, string method, object arg)
    {
        if (go == null) Console.WriteLine("not found");
        else go.SendMessage(method, arg);
    }

    void Touch(int[] cells)
    {
        var pieces = new List<GameObject>();
        // Reads the numbers as column/row pairs; a trailing odd number is ignored.
        for (int i = 0; i + 1 < cells.Length; i += 2)
        {
            // Finds a piece by the "CxR " prefix that GameLogic keeps on piece names. Only active
            // objects count.
            var piece = All().FirstOrDefault(g => g.activeInHierarchy && g.name.StartsWith(cells[i] + "x" + cells[i + 1] + " "));
            // One missing cell stops the whole gesture before any message is sent.
            if (piece == null) { Console.WriteLine("no piece at " + cells[i] + " " + cells[i + 1]); return; }
            pieces.Add(piece);
        }
        if (pieces.Count == 0) return;
        // Replays a drag: press on the first piece, a drag-over on each later piece with the first
        // as the dragged object, then release on the first.
        pieces[0].SendMessage("OnPress", true);
        foreach (var p in pieces.Skip(1)) p.SendMessage("OnDragOver", pieces[0]);
        pieces[0].SendMessage("OnPress", false);
    }

    // The active object whose path is PATH or ends with /PATH.
    public static GameObject Find(string path) => All().FirstOrDefault(g => g.activeInHierarchy && (PathOf(g) == path || PathOf(g).EndsWith("/" + path)));

    /// <summary>
    /// Depth-first walk of every root's tree, each object listed before its children.
    /// </summary>
    static IEnumerable<GameObject> All() => EngineLoop.Roots.SelectMany(r => Tree(r.transform));
    static IEnumerable<GameObject> Tree(Transform t) => t.Cast<Transform>().SelectMany(Tree).Prepend(t.gameObject);

    static string PathOf(GameObject go)
    {
        var t = go.transform;
        string path = t.name;
        // Walks up through the parents, so a leaf under Root/Panel gives "Root/Panel/Leaf".
        while (t.parent != null) { t = t.parent; path = t.name + "/" + path; }
        return path;
    }

    // The screen: active objects with their labels and sprites, the IMGUI controls and the addresses opened.
    public static string Show()
    {
        var text = new System.Text.StringBuilder();
        foreach (var go in All().Where(g => g.activeInHierarchy))
        {
            // Indents by two spaces for each '/' in the path, so a root has no indent and its
            // child has two spaces.
            int depth = PathOf(go).Count(c => c == '/');
            text.Append(new string(' ', 2 * depth)).Append(go.name);
            var label = go.GetComponent<UILabel>();
            if (label != null) text.Append(" \"").Append(label.text).Append('"');
            var sprite = go.GetComponent<UISprite>();
            if (sprite != null) text.Append(" [").Append(sprite.spriteName).Append(']');
            text.AppendLine();
        }
        foreach (var control in GUILayout.Controls) text.AppendLine("gui: " + control);
        foreach (var url in Application.openedURLs) text.AppendLine("opened: " + url);
        return text.ToString();
    }
}
