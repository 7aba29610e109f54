using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The sides of a ladder cell that are joined to a neighbour. A vertical link lies on the right
    /// edge of the cell: Down joins that edge to the right edge of the cell below, Up to the one above.
    /// </summary>
    [Flags]
    public enum Connections
    {
        None = 0,
        Up = 1,
        Down = 2,
        Left = 4,
        Right = 8,

        Bottom = Down,
        Vertical = Up | Down,
        Horizontal = Left | Right,
        UpLeftCorner = Up | Left,
        DownLeftCorner = Down | Left,
        UpDownLeft = Up | Down | Left,
        UpRightCorner = Up | Right,
        DownRightCorner = Down | Right,
        UpDownRight = Up | Down | Right,
        UpLeftRight = Up | Left | Right,
        DownLeftRight = Down | Left | Right,
        UpDownLeftRight = Up | Down | Left | Right
    }
}
