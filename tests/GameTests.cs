/*
 * Drives the game through the example's Scene: each test sends Awake, presses buttons, passes
 * frames, then checks SnakeCells, FruitCell, cell colours or the game-over panel. EatOnRowOfThree
 * is a shared setup that forces an eat in a single step and captures what that step writes to the
 * console.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that no two tests share Time.deltaTime or the console at once.
public class GameTests
{
    /// <summary>
    /// xUnit builds a new GameTests for each test, so each test starts from its own untouched
    /// Scene.
    /// </summary>
    readonly Scene scene = new Scene();

    Vector2Int Head => scene.grid.SnakeCells[0];

    /// <summary>
    /// On a row of three cells the snake starts in the middle with a fruit beside it; one press
    /// turns it towards the fruit, and one step eats it. Returns what the step wrote.
    /// </summary>
    string EatOnRowOfThree()
    {
        // Set before Awake is sent, so the grid built then is one row of three cells.
        scene.grid.width = 3;
        scene.grid.height = 1;
        scene.Send("Awake");
        // With the head in the middle of three cells, the fruit can only be at x 0 or x 2, so one
        // press always faces it.
        if (scene.grid.FruitCell.x == 2)
            scene.buttons.OnRightPressed();
        else
            scene.buttons.OnLeftPressed();
        // Console.Out is swapped so the munch line is captured, and the finally puts it back even
        // if the frame throws.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            scene.Frame(scene.fruit.secondsPerStep);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    [Fact]
    public void AwakeBuildsTheGridWithTheSnakeAtTheCentreAndAFruit()
    {
        scene.Send("Awake");
        GridManager grid = scene.grid;
        // 231 cells is 11 columns by 21 rows, and the centre (5, 10) is index 10 * 11 + 5 = 115.
        Assert.Equal(231, grid.cells.Length);
        Assert.Equal(new[] { new Vector2Int(5, 10) }, grid.SnakeCells);
        Assert.NotEqual(new Vector2Int(5, 10), grid.FruitCell);
        int fruit = grid.FruitCell.y * 11 + grid.FruitCell.x;
        for (int i = 0; i < grid.cells.Length; i++)
            Assert.Equal(i == 10 * 11 + 5 ? grid.headColor : i == fruit ? grid.fruitColor : grid.bgColor, grid.cells[i].color);
    }

    [Fact]
    public void TheSnakeStepsOnceEachTimeSecondsPerStepHasPassed()
    {
        scene.Send("Awake");
        scene.Frame(0.5f);
        Assert.Equal(new Vector2Int(5, 10), Head);
        scene.Frame(0.5f);
        Assert.Equal(new Vector2Int(5, 11), Head);
        // A 10-second frame followed by 0.1 seconds moves the head only one cell, from y 11 to y
        // 12.
        scene.Frame(10f);
        scene.Frame(0.1f);
        Assert.Equal(new Vector2Int(5, 12), Head);
    }

    [Fact]
    public void TheHeadStaysClampedAtTheEdge()
    {
        scene.Send("Awake");
        // Fifteen steps up from y 10 would reach y 25, but the head stops at the top row, y 20.
        for (int i = 0; i < 15; i++)
            scene.Frame(scene.fruit.secondsPerStep);
        Assert.Equal(new Vector2Int(5, 20), Head);
    }

    [Fact]
    public void LeftAndRightTurnTheHeading()
    {
        scene.Send("Awake");
        scene.buttons.OnLeftPressed();
        scene.Frame(scene.fruit.secondsPerStep);
        Assert.Equal(new Vector2Int(4, 10), Head);
        scene.buttons.OnRightPressed();
        scene.Frame(scene.fruit.secondsPerStep);
        // The right press turns the heading back from left to up, so the head goes from (4, 10) to
        // (4, 11).
        Assert.Equal(new Vector2Int(4, 11), Head);
    }

    [Fact]
    public void APressWithNoControllerIsIgnored()
    {
        scene.Send("Awake");
        // With no controller the press must not throw, and the snake keeps heading up.
        scene.buttons.fruitController = null;
        scene.buttons.OnLeftPressed();
        scene.Frame(scene.fruit.secondsPerStep);
        Assert.Equal(new Vector2Int(5, 11), Head);
    }

    [Fact]
    public void EatingGrowsTheSnakePlacesANewFruitAndPlaysMunch()
    {
        string output = EatOnRowOfThree();
        Assert.Equal(1 + scene.fruit.growPerFruit, scene.grid.SnakeCells.Count);
        Assert.DoesNotContain(scene.grid.FruitCell, scene.grid.SnakeCells);
        Assert.Equal("playing munch" + Environment.NewLine, output);
    }

    [Fact]
    public void MovingIntoTheBodyEndsTheRoundAndStopsTheSnake()
    {
        EatOnRowOfThree();
        Vector2Int[] before = scene.grid.SnakeCells.ToArray();
        // Two left presses reverse the heading, so the next step drives the head into its own
        // body.
        scene.buttons.OnLeftPressed();
        scene.buttons.OnLeftPressed();
        scene.Frame(scene.fruit.secondsPerStep);
        Assert.True(scene.grid.GameOver);
        Assert.True(scene.gameOverPanel.activeSelf);
        scene.Frame(scene.fruit.secondsPerStep);
        Assert.Equal(before, scene.grid.SnakeCells);
    }
}
