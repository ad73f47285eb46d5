// Does the engine's part for the scripts in src/: builds the scene, delivers Awake, then for each
// line of input presses a button (l left, r right, anything else none), passes one frame of
// secondsPerStep and shows the cells.
using System;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

Scene scene = new Scene();
scene.Send("Awake");
Console.Write(scene.Cells());
string line;
while (!scene.gameOverPanel.activeSelf && (line = Console.ReadLine()) != null)
{
    if (line == "l")
        scene.buttons.OnLeftPressed();
    else if (line == "r")
        scene.buttons.OnRightPressed();
    scene.Frame(scene.fruit.secondsPerStep);
    Console.Write(scene.Cells());
}
if (scene.gameOverPanel.activeSelf)
    Console.WriteLine("GAME OVER");

/// <summary>
/// The scene as the editor would set it up: a board with the GridManager, and a snake with an
/// AudioSource, the FruitController and the TurnButtons.
/// </summary>
public class Scene
{
    public readonly GameObject board = new GameObject("board");
    public readonly GameObject snake = new GameObject("snake");
    public readonly GameObject gameOverPanel = new GameObject("game over panel");
    public readonly GridManager grid;
    public readonly FruitController fruit;
    public readonly TurnButtons buttons;

    public Scene()
    {
        GameObject cellPrefab = new GameObject("cell");
        cellPrefab.AddComponent<Image>();
        gameOverPanel.SetActive(false);
        grid = board.AddComponent<GridManager>();
        grid.cellPrefab = cellPrefab;
        grid.cellsParent = board.transform;
        grid.gameOverPanel = gameOverPanel;
        snake.AddComponent<AudioSource>();
        fruit = snake.AddComponent<FruitController>();
        fruit.gridManager = grid;
        fruit.munchSound = new AudioClip { name = "munch" };
        buttons = snake.AddComponent<TurnButtons>();
        buttons.fruitController = fruit;
    }

    public void Send(string message)
    {
        board.SendMessage(message);
        snake.SendMessage(message);
    }

    public void Frame(float seconds)
    {
        Time.deltaTime = seconds;
        Send("Update");
    }

    /// <summary>
    /// The highest row first, a character a cell by its colour: * fruit, o snake, . empty.
    /// </summary>
    public string Cells()
    {
        StringBuilder text = new StringBuilder();
        for (int y = grid.height - 1; y >= 0; y--)
        {
            for (int x = 0; x < grid.width; x++)
            {
                Color color = grid.cells[y * grid.width + x].color;
                text.Append(color == grid.fruitColor ? '*' : color == grid.bgColor ? '.' : 'o');
            }
            text.AppendLine();
        }
        return text.AppendLine("length " + grid.SnakeCells.Count).ToString();
    }
}
