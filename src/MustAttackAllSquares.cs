using UnityEngine;

/// <summary>
/// For objects covering several grid squares: GridObject marks each square hit and takes the
/// damage only once every square of the WIDTH x HEIGHT footprint is hit in the same attack. The
/// marks are cleared at the end of the frame, after the attack has been dealt.
/// </summary>
public class MustAttackAllSquares : MonoBehaviour
{
    private bool[,] damaged;

    void LateUpdate()
    {
        damaged = null;
    }

    /// <summary>
    /// dx, dy are relative to the object's own grid position (its bottom-left square).
    /// </summary>
    public void take_damage(int dx, int dy)
    {
        if (damaged == null)
        {
            GridObjectMovement movement = GetComponent<GridObjectMovement>();
            damaged = new bool[movement.WIDTH, movement.HEIGHT];
        }
        damaged[dx, dy] = true;
    }

    public bool are_all_squares_damaged()
    {
        if (damaged == null) { return false; }
        foreach (bool square in damaged)
        {
            if (!square) { return false; }
        }
        return true;
    }
}
