/// <summary>
/// Where a pop-up message moves after it shows.
/// </summary>
public enum ePopMsgMoveType
{
    Stop,
    Up,
    Down
}
