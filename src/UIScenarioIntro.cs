/// <summary>
/// Tutorial step Intro; it plays the base Film and leads to LearnCreate.
/// </summary>
public class UIScenarioIntro : UIScenario
{
    public UIScenarioIntro()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.Intro;
        NextEpisode = eTutorial.LearnCreate;
    }
}
