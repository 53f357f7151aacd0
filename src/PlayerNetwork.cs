using UnityEngine;

public class PlayerNetwork : MonoBehaviour
{
    public static PlayerNetwork Instance;

    // The name the player typed in the menu, kept in Constants.PLAYER_NAME.
    public string PlayerName { get { return Constants.PLAYER_NAME; } set { Constants.PLAYER_NAME = value; } }

    void Awake()
    {
        // Only the first instance is kept. The connect-to-master handlers read the player name
        // through it.
        if (Instance == null)
        {
            Instance = this;
        }
    }

    void Update()
    {
    }
}
