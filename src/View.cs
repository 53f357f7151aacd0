/// <summary>
/// Screens of one gameplay mode; GameController keeps the current one in its view field.
/// </summary>
public interface View
{
    void GlobalNotification(string message, bool good);

    void Hints();

    void SetTurn();

    void StartGameCheck();

    void StartGameViewSingle();

    void OpenPlayerChoice();

    void ClosePlayerChoiceCreated();

    void ShowPlayButton(bool show);

    void VinningScreen();

    void LooseScreen();

    void BuyMap();

    void BuyDeck();

    void UnlockGameResponce();

    void RewardedVideoPrize();
}
