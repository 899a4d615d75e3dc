/// <summary>
/// Tutorial step LearnCreate; it plays the base Film and leads to LearnUnion.
/// </summary>
public class UIScenarioLearnCreate : UIScenario
{
    public UIScenarioLearnCreate()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.LearnCreate;
        NextEpisode = eTutorial.LearnUnion;
    }
}
