using UnityEngine;

/// <summary>
/// Turns a touch's start and end into a swipe direction.
/// </summary>
public class CtrlInput
{
    /// <summary>
    /// A shorter move, in pixels, is a tap and not a swipe.
    /// </summary>
    private const float MinSwipeDistance = 100;

    private Vector2 _startPos;

    public void Start(Vector2 position)
    {
        _startPos = position;
    }

    /// <summary>
    /// The direction of the longer axis of the move; screen y grows upward, so a move up is Top.
    /// </summary>
    public InputDirection? Check(Vector2 position)
    {
        Vector2 move = position - _startPos;
        if (move.magnitude < MinSwipeDistance)
            return null;

        if (Mathf.Abs(move.x) >= Mathf.Abs(move.y))
            return move.x > 0 ? InputDirection.Right : InputDirection.Left;

        return move.y > 0 ? InputDirection.Top : InputDirection.Bottom;
    }
}
