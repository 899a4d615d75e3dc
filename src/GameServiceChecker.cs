/// <summary>
/// Tries the game-service sign-in from the title page.
/// </summary>
public class GameServiceChecker
{
    /// <summary>
    /// Connects as a title-page access, so a stored denied marker skips the sign-in prompt.
    /// </summary>
    public void CheckGameService()
    {
        App.Instance.GameService.Connect(isConnected => { }, true);
    }
}
