using System;
using UnityEngine;

/// <summary>
/// One character of the catalogue: the prefab a soldier is made from, its sounds and stats. ID is
/// the property over the member id.
/// </summary>
[Serializable]
public class OldCharacterData {

    public int id;
    public MyAiBehaviour mySurvivalBehaviour;

    [SerializeField]
    private bool isAnimator;
    [SerializeField]
    private bool available;
    [SerializeField]
    private string characterName;
    [SerializeField]
    private string description;
    [SerializeField]
    private string prefabPath;
    [SerializeField]
    private string audioDeathPath;
    [SerializeField]
    private string audioAttackPath;
    [SerializeField]
    private int strength;
    [SerializeField]
    private float armorRating;
    [SerializeField]
    private int dexterity;
    [SerializeField]
    private int vitality;
    [SerializeField]
    private int astral;

    public int ID
    {
        get { return id; } set { id = value; }
    }

    public bool IsAnimator
    {
        get { return isAnimator; } set { isAnimator = value; }
    }

    public bool Available
    {
        get { return available; } set { available = value; }
    }

    public string Name
    {
        get { return characterName; } set { characterName = value; }
    }

    public string Description
    {
        get { return description; } set { description = value; }
    }

    public string PrefabPath
    {
        get { return prefabPath; } set { prefabPath = value; }
    }

    public string AudioDeathPath
    {
        get { return audioDeathPath; } set { audioDeathPath = value; }
    }

    public string AudioAttackPath
    {
        get { return audioAttackPath; } set { audioAttackPath = value; }
    }

    public int Strength
    {
        get { return strength; } set { strength = value; }
    }

    public float ArmorRating
    {
        get { return armorRating; } set { armorRating = value; }
    }

    public int Dexterity
    {
        get { return dexterity; } set { dexterity = value; }
    }

    public int Vitality
    {
        get { return vitality; } set { vitality = value; }
    }

    public int Astral
    {
        get { return astral; } set { astral = value; }
    }

    /// <summary>
    /// A loaded character is available; SetAvailableCharacters then puts it in the available list.
    /// Entries added without Load (AddCharacterAndGetID) stay unavailable.
    /// </summary>
    public void Load()
    {
        Available = true;
    }
}
