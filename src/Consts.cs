/// <summary>
/// String constants: scene names used for loading, and the key name for saved game state.
/// </summary>
public class Consts
{
    public static class Maps
    {
        public const string LEVEL_CHOOSE_NAME = "LevelChoose";
        public const string LEVEL_LOADER_NAME = "LevelLoader";
        public const string UPGRADE_NAME = "Upgrade";
        public const string MAIN_MENU = "MainMenu";
    }

    public static class GameState
    {
        public const string PREFS_KEY_NAME = "TD_STATS";
    }
}
