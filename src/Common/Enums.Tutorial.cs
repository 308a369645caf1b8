// Values are the saved progress UserProperty.Tutorial: -1 for a new game, 2000 once finished.
public enum eTutorial
{
    Intro = -1,
    LearnCreate,
    LearnUnion,
    BattleScreen,
    LearnSlot,
    MainMenu,
    LearnBeastLevelUp,
    ReturnToLobby,
    LastEpisode
}

public enum eTutorialEvent
{
    Battle = (int)eTutorial.BattleScreen
}
