/// <summary>
/// 타이틀 화면에서 게임 서비스 로그인을 시도한다.
/// </summary>
public class GameServiceChecker
{
    /// <summary>
    /// 타이틀 접근으로 연결하므로, 전에 거부한 기록이 있으면 로그인 창 없이 넘어간다.
    /// </summary>
    public void CheckGameService()
    {
        App.Instance.GameService.Connect(isConnected => { }, true);
    }
}
