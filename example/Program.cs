using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts the loading scene (or the scene named as the argument), reads
/// typed commands one a line, runs the frames and prints what the screen shows after each.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args.Length > 0 ? args[0] : Scenes.Loading);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                Console.WriteLine(Execute(line));
            }
        }
    }

    public static void Start(string sceneName)
    {
        Engine.sceneBuilder = Scenes.Build;
        Engine.Load(sceneName);
    }

    /// <summary>
    /// Runs one command and the frames it takes, at least one, and returns the screen.
    /// </summary>
    public static string Execute(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 1;
        switch (words[0])
        {
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(words[1]));
                break;
            case "touch":
                Engine.BeginTouch();
                break;
            case "enter":
            case "hit":
                Contact(words[0] == "enter", words[1]);
                break;
            case "click":
                Click(words[1], words.Length > 2 ? words[2] : null);
                break;
            case "load":
                SceneManager.LoadScene(words[1]);
                break;
            case "wait":
                frames = Math.Max(1, (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) * 60));
                break;
            default:
                return "unknown command: " + command;
        }
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame();
        }
        return Screen();
    }

    /// <summary>
    /// The player reaches the active object and, while its own collider is on, enters that trigger
    /// or collides with it.
    /// </summary>
    private static void Contact(bool isTrigger, string name)
    {
        GameObject player = GameObject.Find("Player");
        GameObject target = GameObject.Find(name);
        if (target == null || player == null || !player.GetComponent<CircleCollider2D>().enabled)
        {
            Console.WriteLine("no contact with " + name);
            return;
        }
        Vector3 place = target.transform.position;
        player.transform.position = new Vector3(place.x, place.y, player.transform.position.z);
        Collider2D collider = target.GetComponent<Collider2D>();
        player.SendMessage(isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", isTrigger ? collider : new Collision2D(collider));
    }

    /// <summary>
    /// Presses the showing button whose handler is that method, passing the named object.
    /// </summary>
    private static void Click(string handler, string argument)
    {
        foreach ((GameObject button, GameObject target, string method) in Scenes.buttons.ToList())
        {
            if (method == handler && button.activeInHierarchy)
            {
                target.SendMessage(handler, argument == null ? null : GameObject.Find(argument));
                return;
            }
        }
        Console.WriteLine("no button showing for " + handler);
    }

    /// <summary>
    /// The scene, the active panels, the texts and pictures showing, the player's and the camera's
    /// positions.
    /// </summary>
    private static string Screen()
    {
        StringBuilder screen = new StringBuilder("[" + Engine.sceneName + "]");
        foreach (string panel in new[] { "PanelGamePlay", "PanelEnd", "PanelCharacters" }.Where(panel => GameObject.Find(panel) != null))
        {
            screen.Append(" " + panel + ":");
        }
        foreach (Graphic graphic in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            Text text = graphic as Text;
            screen.Append(" " + graphic.name + (text != null ? "=" + text.text : "(" + ((Image)graphic).sprite?.name + ")"));
        }
        GameObject player = GameObject.Find("Player");
        if (player != null)
        {
            screen.Append(" | player " + player.transform.position + " camera " + Camera.main.transform.position);
        }
        return screen.ToString();
    }
}
