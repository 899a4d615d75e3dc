/// <summary>
/// Tutorial step LearnSlot; it plays the base Film and leads to MainMenu.
/// </summary>
public class UIScenarioLearnSlot : UIScenario
{
    public UIScenarioLearnSlot()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.LearnSlot;
        NextEpisode = eTutorial.MainMenu;
    }
}
