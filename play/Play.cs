/*
 * Drives the game from the console, standing in for Unity's host and renderer. A static
 * constructor registers code that builds the Title and SampleScene scenes, and Engine.Frame calls
 * one of them whenever a scene load is pending. Main loads the title and then turns each input
 * line into one frame through Step. Step presses keys or clicks buttons, advances a quarter
 * second, and prints the active colliders' positions and the visible buttons. Tests call Step
 * directly, so they share the same static Engine state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the two scenes in code and runs a frame for each typed line, printing
/// each frame as a line of text in place of the renderer.
/// </summary>
public static class Play
{
    /// <summary>
    /// Registration happens before Main or any test runs a frame. Frame looks builders up by the
    /// exact string passed to LoadScene, so these keys must match those names.
    /// </summary>
    static Play()
    {
        Engine.scenes["Title"] = Title;
        Engine.scenes["SampleScene"] = SampleScene;
    }

    public static void Main()
    {
        // LoadScene only records the pending name, so the first Step is what builds the title
        // scene.
        SceneManager.LoadScene("Title");
        Console.WriteLine(Step(""));
        // The loop ends at end of input, or once Application.Quit has set Engine.quit during a
        // frame.
        for (string line; !Engine.quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Step(line));
        }
    }

    /// <summary>Presses the keys w, a, s, d, clicks the shown button any other word names, and runs a frame.</summary>
    public static string Step(string line)
    {
        foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            // A key counts as pressed for one frame only, because Frame clears Engine.keys at its
            // end. Any other word clicks the first active button with that object name, and an
            // unknown word is ignored.
            if (word is "w" or "a" or "s" or "d") Engine.keys.Add(Enum.Parse<KeyCode>(word.ToUpper()));
            else Engine.Live<Button>().FirstOrDefault(b => b.gameObject.name == word)?.onClick.Invoke();
        }
        // Clicks run before Frame, so a LoadScene triggered by a click builds the new scene within
        // this same step.
        Engine.Frame(0.25f);
        // Prints e.g. "SampleScene: Snake 0,1 Body 0,0 Wall 10,0 ... [GameOver] [Exit]". Objects
        // with neither a collider nor a button add nothing, and prefabs never appear because they
        // are not in Engine.objects.
        return Engine.scene + ":" + string.Concat(Engine.objects.Where(g => g.activeInHierarchy).Select(g =>
            g.GetComponent<Collider>() != null ? $" {g.name} {g.transform.position.x},{g.transform.position.z}"
            : g.GetComponent<Button>() != null ? $" [{g.name}]" : ""));
    }

    static void Title()
    {
        var canvas = new GameObject("Canvas");
        AddButton("LoginGame", canvas);
        canvas.AddComponent<StartGame>();
    }

    static void SampleScene()
    {
        var snake = Solid("Snake", 0, 0);
        snake.AddComponent<NavMeshAgent>();
        var body = Solid("Body", 0, -1);
        body.transform.parent = snake.transform;
        body.AddComponent<NavMeshAgent>();
        var move = snake.AddComponent<SnakeMove>();
        move.snakehead = snake;
        move.snakebody = body;
        snake.AddComponent<SnakePick>();

        // Walls at x=±10 are stretched along z and walls at z=±10 along x, each 21 long, enclosing
        // -10.5..10.5. A unit-sized head overlaps the z=10 wall once |z-10|*2 < 2, that is at z >
        // 9.
        foreach (var (x, z) in new[] { (10, 0), (-10, 0), (0, 10), (0, -10) })
        {
            var wall = Solid("Wall", x, z);
            wall.tag = "Wall";
            wall.transform.localScale = x == 0 ? new Vector3(21, 1, 1) : new Vector3(1, 1, 21);
        }

        var pool = new ItemSODB { itemlist = new List<ItemSO>() };
        foreach (var name in new[] { "Food_Capsule", "Food_Cube", "Food_Spare" })
        {
            // Engine.Prefab keeps each template out of the scene, so only instances made from it
            // are printed or collide.
            var item = new ItemSO { name = name, prefab = Engine.Prefab(name) };
            item.prefab.tag = "Food";
            item.prefab.AddComponent<Collider>();
            item.prefab.AddComponent<PickableItem>().itemSO = item;
            pool.itemlist.Add(item);
        }
        new GameObject("Items").AddComponent<ItemDBManager>().itemSODB = pool;

        var canvas = new GameObject("Canvas");
        AddButton("GameOver", canvas);
        AddButton("Exit", canvas);
        canvas.AddComponent<GameOver>();
    }

    static GameObject Solid(string name, float x, float z)
    {
        var solid = new GameObject(name);
        solid.transform.position = new Vector3(x, 0.5f, z);
        solid.AddComponent<Collider>();
        return solid;
    }

    static void AddButton(string name, GameObject parent)
    {
        var button = new GameObject(name);
        button.transform.parent = parent.transform;
        button.AddComponent<Button>();
    }
}
