/// <summary>
/// Settings shared by both scenes. They live for the whole run; the values a player keeps (coins,
/// name, the unlocked game) are saved and read back by their callers under PlayerPrefsData keys.
/// A new install starts locked and with ads; only UnlockGameResponce, after a purchase or from the
/// flag it saved, changes that.
/// </summary>
public static class Constants
{
    public static Gameplay GAMEPLAY = Gameplay.LudoStandard;

    // 0 is the menu scene; game scenes are the map number, counted from 1.
    public static int LOADED_LEVEL = 0;

    public static bool SINGLE = true;
    public static int TEAM_PLAYER = 1; //players in a team
    public static Turn myColor = Turn.red;

    public static string PLAYER_NAME = string.Empty;
    public static int COINS = 0;
    public static int DECK_ID = 0;

    // Soldiers walk field by field unless this is set.
    public static bool DIRECT_SOLDIER_MOVE = false;

    public static bool GAME_LOCKED = true;
    public static bool HAS_ADS = true;
    public static bool REMOVE_BANNER = false;
    public static bool EXTRA_COINS = false;
    public static string SKU_ITEM_UNLOCK = "unlock_game";
}
