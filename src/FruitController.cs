/*
 * Steps a snake across GridManager's grid on a fixed timer. Each time secondsPerStep of frame time
 * builds up, Tick takes the next head cell from the current heading, tells GridManager whether
 * that cell holds the fruit, and after an eating move places a new fruit and plays a sound. Turns
 * only change heading, so they take effect at the next tick.
 */
using UnityEngine;
public class FruitController : MonoBehaviour
{
    public GridManager gridManager;
    public float secondsPerStep = 0.6f;
    public int growPerFruit = 1;
    public AudioClip munchSound;
    private float timer;
    /// <summary>
    /// Clockwise order, so heading plus 1 turns right and plus 3 turns left, e.g. north 0 to west
    /// 3.
    /// </summary>
    private Vector2Int[] directions = new Vector2Int[]
    {
        new Vector2Int(0, 1),   // north
        new Vector2Int(1, 0),   // east
        new Vector2Int(0, -1),  // south
        new Vector2Int(-1, 0)   // west
    };
    private int heading = 0;
    void Update()
    {
        if (gridManager == null)
            return;
        if (gridManager.GameOver)
            return;
        timer += Time.deltaTime;
        if (timer >= secondsPerStep)
        {
            timer = 0f;
            Tick();
        }
    }
    void Tick()
    {
        Vector2Int currentHead = gridManager.SnakeCells[0];
        Vector2Int dir = directions[heading];
        // Clamped the same way MoveSnakeByOneHead clamps, so willEat tests the cell the head
        // really lands on.
        Vector2Int dest = ClampToGrid(currentHead + dir);
        bool willEat = dest == gridManager.FruitCell;
        gridManager.MoveSnakeByOneHead(dir.x, dir.y, willEat, growPerFruit);
        if (gridManager.GameOver)
            return;
        if (willEat)
        {
            gridManager.PlaceFruit();
            if (munchSound != null)
            {
                AudioSource audio = GetComponent<AudioSource>();
                if (audio != null)
                {
                    audio.PlayOneShot(munchSound);
                }
            }
        }
    }
    Vector2Int ClampToGrid(Vector2Int pos)
    {
        int x = Mathf.Clamp(pos.x, 0, gridManager.width - 1);
        int y = Mathf.Clamp(pos.y, 0, gridManager.height - 1);
        return new Vector2Int(x, y);
    }
    public void IssueTurnCommand(TurnCommand cmd)
    {
        if (cmd == TurnCommand.Left)
            heading = (heading + 3) % 4;
        else if (cmd == TurnCommand.Right)
            heading = (heading + 1) % 4;
    }
}
