using UnityEngine;

/// <summary>
/// One colour's corner of the board: its start, home and destination fields, and the choice
/// object players tap to take this colour.
/// </summary>
public class Troops : MonoBehaviour
{
    public Turn color;
    public PlayerChoice choice; // set by PlayerChoice.Awake
    public Field startField;
    public Field[] destinationFields;
    public Field[] homeFields;

    /// <summary>
    /// Makes the player's soldiers from its deck's characters, one on each home field, and gives
    /// them to the player. The owner index is the player's UserID, which is its index in allPlayers.
    /// </summary>
    public void InstantiateSoldiers(Player player)
    {
        Deck deck = Helpers.CharactersData.GetDeckById(player.DeckId);
        player.soldiers = new Soldier[deck.characters.Length];

        for (int i = 0; i < deck.characters.Length; i++)
        {
            OldCharacterData data = Helpers.CharactersData.GetFromAllCharDataById(deck.characters[i]);

            GameObject go = (GameObject)Instantiate(Resources.Load(data.PrefabPath, typeof(GameObject)));
            go.transform.parent = transform;
            go.transform.position = homeFields[i].transform.position;
            go.transform.rotation = homeFields[i].transform.rotation;

            Soldier soldier = go.GetComponent<Soldier>();
            soldier.playerOwnerIdInList = player.UserID;
            soldier.posInList = i;
            soldier.posOnField = PosOnField.inHome;
            soldier.unitField = homeFields[i];
            homeFields[i].Owner = soldier;

            // audioWalk keeps the prefab's value; the catalogue has no walk sound.
            soldier.audioAttack = data.AudioAttackPath;
            soldier.audioDeath = data.AudioDeathPath;

            // The marker under a standing soldier is a copy of the path spot, on Ignore Raycast so
            // a tap never takes it for a path spot.
            GameObject under = (GameObject)Instantiate(GameController.instance.spot, go.transform.position, go.transform.rotation);
            under.transform.parent = go.transform;
            under.layer = 2;
            soldier.spotUnder = under;

            player.soldiers[i] = soldier;
        }
    }

    /// <summary>
    /// Sends a dead soldier back to the home field of its place in the list. The field it died on
    /// is claimed by its attacker on arrival.
    /// </summary>
    public void RestartSoldier(Soldier oneUnit)
    {
        Field home = homeFields[oneUnit.posInList];
        oneUnit.unitField = home;
        home.Owner = oneUnit;
        oneUnit.RestartMeToStart(home);
    }

    /// <summary>
    /// Hides the arrow over this colour while it is being chosen; ClosePlayerChoiceModular shows it
    /// again.
    /// </summary>
    public void HideUnhideChoice(bool hide)
    {
        choice.arrow.SetActive(!hide);
    }

    /// <summary>
    /// True when every destination field holds a soldier of this colour.
    /// </summary>
    public bool IsVinning_EndSlotsOcupied()
    {
        for (int i = 0; i < destinationFields.Length; i++)
        {
            Soldier s = destinationFields[i].Owner;
            if (s == null || GameController.instance.allPlayers[s.playerOwnerIdInList].turnColor != color)
            {
                return false;
            }
        }
        return true;
    }
}
