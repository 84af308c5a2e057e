/*
 * Checks the game through Play.Step, the same path the console uses, with each step one 0.25 s
 * frame. Because the Engine, the timer and the counters are static, Begin resets the item timer
 * and food count, loads SampleScene and runs one frame to build it. The tests then read
 * Engine.objects or the printed line. Helpers either switch off the head's collider, so food
 * survives, or call PickableItem.AddItem directly to apply a food kind without any collision.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The tests share the stand-in's static scene and the game's statics.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Instantiate appends "(Clone)", so spawned food carries these names rather than the prefab
    /// names.
    /// </summary>
    static readonly string[] Kinds = { "Food_Capsule(Clone)", "Food_Cube(Clone)", "Food_Spare(Clone)" };

    static void Begin()
    {
        ItemDBManager.foodNumber = 0;
        ItemDBManager.timer = 0;
        SceneManager.LoadScene("SampleScene");
        Play.Step("");
    }

    static GameObject[] Foods() => Engine.objects.Where(g => g.tag == "Food").ToArray();

    static void Apply(string kind) => Foods().Single().GetComponent<PickableItem>().AddItem(new ItemSO { name = kind });

    /// <summary>
    /// A disabled collider is left out of Frame's overlap list, so the head never touches food.
    /// </summary>
    static void KeepSnakeFromEating() => SnakeMove.Instance.GetComponent<Collider>().enabled = false;

    /// <summary>
    /// Counts the starting Body plus any parts added under the head.
    /// </summary>
    static int BodyParts() => Engine.objects.Count(g => g.transform.parent == SnakeMove.Instance.transform);

    static string HitWall()
    {
        Begin();
        // The head rises one unit per frame, as the stepping test expects, so within these frames
        // it overlaps the wall at z=10.
        for (int i = 0; i < 10; i++) Play.Step("");
        return Play.Step("");
    }

    [Fact]
    public void LoginGameOpensTheGameScene()
    {
        SceneManager.LoadScene("Title");
        Assert.Equal("Title: [LoginGame]", Play.Step(""));
        Assert.StartsWith("SampleScene: Snake 0,0 Body 0,-1", Play.Step("LoginGame"));
    }

    [Fact]
    public void SnakeStepsUpTurnsRightAndBodyTakesTheHeadsPlace()
    {
        Begin();
        Assert.StartsWith("SampleScene: Snake 0,1 Body 0,0", Play.Step(""));
        Assert.StartsWith("SampleScene: Snake 1,1 Body 0,1", Play.Step("d"));
    }

    [Fact]
    public void OneFoodAtATimeIsReplacedAfterFiveSeconds()
    {
        Begin();
        KeepSnakeFromEating();
        var food = Assert.Single(Foods());
        Assert.Contains(food.name, Kinds);
        Assert.InRange(food.transform.position.x, -9, 8);
        Assert.InRange(food.transform.position.z, -9, 8);
        // Begin's frame counts as frame 1, so frame 20 brings the total deltaTime to 20×0.25 = 5
        // s.
        for (int frame = 2; frame <= 20; frame++)
        {
            Play.Step("");
            Assert.Same(food, Assert.Single(Foods()));
        }
        Play.Step("");
        Assert.Empty(Foods());
        Play.Step("");
        Assert.NotSame(food, Assert.Single(Foods()));
    }

    [Fact]
    public void EatingAppliesTheFoodsKindAndSpawnsTheNextAtOnce()
    {
        Begin();
        var food = Foods().Single();
        // Placing the food on the head makes the two boxes overlap in the next Frame's collision
        // pass.
        food.transform.position = SnakeMove.Instance.transform.position;
        Play.Step("");
        int expected = food.name switch { "Food_Capsule(Clone)" => 2, "Food_Spare(Clone)" => 1, _ => 0 };
        Assert.Equal(expected, SnakePick.snakebody_number);
        // The food is destroyed, so Unity's null rule makes it compare equal to null.
        Assert.True(food == null);
        Assert.NotSame(food, Assert.Single(Foods()));

        SnakePick.snakebody_number = 0;
        // Running from 0: Capsule +2 gives 2, Cube -1 gives 1, Spare +1 gives 2, then Cube gives 1
        // and 0, and a further Cube stays at 0. An unknown kind leaves the count unchanged.
        foreach (var (name, count) in new[] { ("Food_Capsule", 2), ("Food_Cube", 1), ("Food_Spare", 2), ("Food_Cube", 1), ("Food_Cube", 0), ("Food_Cube", 0), ("Food_Other", 0) })
        {
            Apply(name);
            Assert.Equal(count, SnakePick.snakebody_number);
        }
    }

    [Fact]
    public void BodyPartsFollowTheCount()
    {
        Begin();
        KeepSnakeFromEating();
        Apply("Food_Capsule");
        Play.Step("");
        // 1 starting part plus 2 from the capsule gives 3; the cube then removes one, giving 2.
        Assert.Equal(3, BodyParts());
        Apply("Food_Cube");
        Play.Step("");
        Assert.Equal(2, BodyParts());
    }

    [Fact]
    public void HittingTheWallEndsTheGame()
    {
        var line = HitWall();
        Assert.True(SnakeMove.Instance == null);
        Assert.Equal(0, Time.timeScale);
        Assert.DoesNotContain("Snake", line);
        Assert.Contains("[GameOver] [Exit]", line);
    }

    [Fact]
    public void GameOverButtonsRestartAndQuit()
    {
        HitWall();
        // The counters are made nonzero so the restart can be seen to reset them.
        SnakePick.snakebody_number = SnakePick.snakebody_nownumber = 2;
        Assert.StartsWith("SampleScene: Snake 0,0 Body 0,-1", Play.Step("GameOver"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(0, SnakePick.snakebody_number + SnakePick.snakebody_nownumber);

        HitWall();
        // Engine.quit is static and lasts across tests, so it is cleared before the click.
        Engine.quit = false;
        Play.Step("Exit");
        Assert.True(Engine.quit);
    }
}
