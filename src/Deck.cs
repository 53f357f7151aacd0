using System;
using UnityEngine;

/// <summary>
/// Four characters a player's soldiers are made from, by character ID.
/// </summary>
[Serializable]
public class Deck {

    public int id;
    public string deckName;
    public int[] characters;
    public string texturePath;
    public int price;

    [SerializeField]
    private bool unlocked;

    public bool Unlocked
    {
        get { return unlocked; } set { unlocked = value; }
    }
}
