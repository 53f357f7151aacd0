using UnityEngine;

/// <summary>
/// Rules of one gameplay mode; GameController keeps the current one in its game field.
/// </summary>
public interface Game
{
    bool IsGameRunning { get; set; }

    void TouchScreen(Vector3 positionOfTouch);

    void CallMethod(string methodName);

    void SingleStartLevel();

    void MultiplayerStartLevel();

    void PlayerHuman(int deckId);

    void PlayerAI();
}
