/// <summary>
/// Tutorial step BattleScreen; it plays the base Film and leads to LearnSlot.
/// </summary>
public class UIScenarioBattleScreen : UIScenario
{
    public UIScenarioBattleScreen()
    {
    }

    public override void Ready()
    {
        EpisodeTitle = eTutorial.BattleScreen;
        NextEpisode = eTutorial.LearnSlot;
    }
}
