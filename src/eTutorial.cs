/// <summary>
/// Tutorial steps in the book's order. UserProperty.Tutorial holds the step to start from, and 2000
/// once the last step has ended.
/// </summary>
public enum eTutorial
{
    Intro,
    LearnCreate,
    LearnUnion,
    BattleScreen,
    LearnSlot,
    MainMenu,
    LearnBeastLevelUp,
    ReturnToLobby,
    LastEpisode,
}
