/*
 * Holds the snake game's state on a width by height grid and draws it as a row-major array of UI
 * Images. Awake builds the cells, puts a one-cell snake at the centre, places a fruit and renders.
 * After that, MoveSnakeByOneHead and PlaceFruit change the state, and each redraws the whole grid.
 * The snake is a list with the head at index 0, and once the game-over flag is set, both methods
 * do nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class GridManager : MonoBehaviour
{
    public int width = 11;
    public int height = 21;
    public RectTransform gridPanel;
    public Transform cellsParent;
    public GameObject cellPrefab;
    public Image[] cells;
    public GameObject gameOverPanel;
    public FruitController fruitController;
    public Color bgColor = Color.black;
    public Color headColor = Color.yellow;
    public Color bodyColor = Color.yellow;
    public Color fruitColor = Color.red;
    private List<Vector2Int> snakeBody = new List<Vector2Int>();
    private Vector2Int fruitCell;
    private bool gameOver = false;
    public IReadOnlyList<Vector2Int> SnakeCells => snakeBody;
    public Vector2Int FruitCell => fruitCell;
    public bool GameOver => gameOver;
    void Awake()
    {
        BuildGridUI();
        InitializeSnake();
        PlaceFruit();
        Render();
    }
    void BuildGridUI()
    {
        // Cells assigned in the Inspector are kept as they are, and new ones are made only when
        // the array is empty.
        if (cells == null || cells.Length == 0)
        {
            // Row-major, as Render reads them: index y * width + x.
            cells = new Image[width * height];
            for (int i = 0; i < cells.Length; i++)
                cells[i] = Instantiate(cellPrefab, cellsParent).GetComponent<Image>();
        }
    }
    void InitializeSnake()
    {
        snakeBody.Clear();
        // Integer halves, so the default 11 by 21 grid starts the head at (5, 10), which is cell
        // index 10 * 11 + 5 = 115.
        int cx = width / 2;
        int cy = height / 2;
        snakeBody.Add(new Vector2Int(cx, cy));
    }
    void Render()
    {
        if (cells == null)
            return;
        for (int i = 0; i < cells.Length; i++)
        {
            cells[i].color = bgColor;
        }
        for (int i = 0; i < snakeBody.Count; i++)
        {
            Vector2Int cell = snakeBody[i];
            int index = cell.y * width + cell.x;
            if (index < 0 || index >= cells.Length)
                continue;
            Image img = cells[index];
            if (i == 0)
                img.color = headColor;
            else
                img.color = bodyColor;
        }
        // Drawn after the snake, so the fruit's colour wins on any cell they share.
        if (fruitCell.x >= 0 && fruitCell.x < width && fruitCell.y >= 0 && fruitCell.y < height)
        {
            int fidx = fruitCell.y * width + fruitCell.x;
            if (fidx >= 0 && fidx < cells.Length)
            {
                cells[fidx].color = fruitColor;
            }
        }
    }
    public void MoveSnakeByOneHead(int dx, int dy, bool grow, int growBy)
    {
        if (gameOver || snakeBody.Count == 0)
            return;
        Vector2Int head = snakeBody[0];
        int newX = Mathf.Clamp(head.x + dx, 0, width - 1);
        int newY = Mathf.Clamp(head.y + dy, 0, height - 1);
        Vector2Int newHead = new Vector2Int(newX, newY);
        // Compares against every body cell after the head, including the tail cell that this move
        // would free.
        for (int i = 1; i < snakeBody.Count; i++)
        {
            if (snakeBody[i] == newHead)
            {
                gameOver = true;
                if (gameOverPanel != null)
                {
                    gameOverPanel.SetActive(true);
                }
                return;
            }
        }
        snakeBody.Insert(0, newHead);
        if (grow)
        {
            // The copies share the tail's cell and stay there while the cells ahead of them
            // advance, so the extra length appears over the following moves.
            for (int i = 0; i < growBy; i++)
            {
                Vector2Int last = snakeBody[snakeBody.Count - 1];
                snakeBody.Add(last);
            }
        }
        // Removing the tail after inserting the new head keeps the length unchanged on a move
        // without growth, and lengthens it by exactly growBy on a growing move.
        if (snakeBody.Count > 0)
        {
            snakeBody.RemoveAt(snakeBody.Count - 1);
        }
        Render();
    }
    public void PlaceFruit()
    {
        if (gameOver || width <= 0 || height <= 0)
            return;
        // Every cell not covered by the snake is a candidate, so the fruit never lands on the
        // snake, and the scan costs width times height times snake length.
        List<Vector2Int> available = new List<Vector2Int>();
        for (int y = 0; y < height; y++)
        {
            for (int x = 0; x < width; x++)
            {
                Vector2Int p = new Vector2Int(x, y);
                bool occupied = false;
                for (int i = 0; i < snakeBody.Count; i++)
                {
                    if (snakeBody[i] == p)
                    {
                        occupied = true;
                        break;
                    }
                }
                if (!occupied)
                    available.Add(p);
            }
        }
        // With the snake filling the grid, fruitCell keeps its old value and nothing is redrawn.
        if (available.Count == 0)
        {
            return;
        }
        // Unity's integer Random.Range excludes the upper bound, so each free cell is equally
        // likely.
        int index = Random.Range(0, available.Count);
        fruitCell = available[index];
        Render();
    }
}
