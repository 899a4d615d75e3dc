/// <summary>
/// Tutorial step LearnBeastLevelUp; it plays the base Film and leads to ReturnToLobby.
/// </summary>
public class UIScenarioLearnBeastLevelUp : UIScenario
{
    public UIScenarioLearnBeastLevelUp()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.LearnBeastLevelUp;
        NextEpisode = eTutorial.ReturnToLobby;
    }
}
