/*
 * UI button handlers that pass left or right turns to a FruitController and do nothing when none
 * is assigned. None is never sent from here.
 */
using UnityEngine;

public enum TurnCommand
{
    None,
    Left,
    Right
}
public class TurnButtons : MonoBehaviour
{
    public FruitController fruitController;
    public void OnLeftPressed()
    {
        if (fruitController != null)
            fruitController.IssueTurnCommand(TurnCommand.Left);
    }
    public void OnRightPressed()
    {
        if (fruitController != null)
            fruitController.IssueTurnCommand(TurnCommand.Right);
    }
}
