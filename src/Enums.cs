/// <summary>
/// Game modes. Only LudoStandard gets a game, a view and catalogue data; the others are switch
/// cases that do nothing yet.
/// </summary>
public enum Gameplay { LudoStandard, LudoFight, SnakesAndLaddersStandard, PathBased, PathWorlds, PathRavensburger, PathGarroza };

/// <summary>
/// Turn state of a player, in the order GameController passes through them. The int value goes over
/// the network (ChangeStateOverNetwork), so the order must be the same on every client.
/// </summary>
public enum MyState { clickToSpinDice, diceSpining, chooseCharacter, chooseDestination, inCharacterMove, notMyTurn };

/// <summary>
/// Where a field lies, and so where a soldier stands. The home state has three names in the code;
/// inHouse and inHouseStart are the same value as inHome.
/// </summary>
public enum PosOnField
{
    inHome,
    inField,
    inDestination,
    inHouse = inHome,
    inHouseStart = inHome
};

public enum FieldOccupied { none, destinationField };

/// <summary>
/// Values of the Animator's "State" integer.
/// </summary>
public enum AnimationState { idle, walk, attack, die, die2, restart };

public enum DiceState { };

/// <summary>
/// Saved as an int under PlayerPrefsData.graphicQuality.
/// </summary>
public enum GraphicQuality { low, medium, high };

/// <summary>
/// PlayerPrefs keys; callers use the member's name as the key string.
/// </summary>
public enum PlayerPrefsData { playerName, coins, points, mapsData, decksData, graphicQuality, unlockedGame };

public enum InAppType { Timer };

public enum MyAiBehaviour { MecanimControllerAnimBased };
