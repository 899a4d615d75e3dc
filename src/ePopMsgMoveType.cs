/// <summary>
/// 팝업 메시지가 뜬 뒤 움직이는 방향.
/// </summary>
public enum ePopMsgMoveType
{
    Stop,
    Up,
    Down
}
