/*
 * Holds the game's catalogue of characters, decks and maps in a Unity ScriptableObject and answers
 * lookups against it. InitData, reached directly or through InitializeData, rebuilds allCharacters
 * from fixed entries and derives allCharactersAvailable from each entry's Available flag through
 * SetAvailableCharacters; for LudoStandard it also fills allDecks and allMaps. Each LudoStandard
 * deck lists four numbers from the character ID range built here, while several getters return
 * positions in allCharactersAvailable, so IDs and list positions must not be mixed up. Within this
 * class only SetAvailableCharacters and SetOnlyPlayer rebuild allCharactersAvailable, so
 * AddCharacter, AddCharacterAndGetID and CopyCharDataFromAvailable reach it only after
 * SetAvailableCharacters runs again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

public class Characters : ScriptableObject {
    public int myDeckID;

    /// <summary>
    /// Master list of every character. For the built-in entries the position of an entry equals its
    /// ID, so it serves lookups by ID that must also find characters not marked Available, and
    /// SetOnlyPlayer indexes it directly.
    /// </summary>
    public List<OldCharacterData> allCharacters = new List<OldCharacterData> ();
    /// <summary>
    /// Filtered subset of allCharacters, in the same order, holding the entries whose Available
    /// flag was true at the last rebuild. It stores the same object references, so a field changed
    /// through either list is seen through both, but an entry added to or replaced in allCharacters
    /// is not reflected here until SetAvailableCharacters runs.
    /// </summary>
    public List<OldCharacterData> allCharactersAvailable = new List<OldCharacterData> ();
    /// <summary>
    /// Filled only by SetLudoStandardData in this class, so it stays empty for every other
    /// gameplay; UnlockAllMaps works on whatever it holds.
    /// </summary>
    public List<Map> allMaps = new List<Map> ();
    /// <summary>
    /// Besides holding the decks, its count is the guard InitData checks: while it is empty, every
    /// InitData call rebuilds the whole character list.
    /// </summary>
    public List<Deck> allDecks = new List<Deck> ();

    /// <summary>
    /// Public entry point that only forwards to InitData, so it carries the same empty-deck guard
    /// and the same rebuild of allCharacters.
    /// </summary>
    public void InitializeData()
    {
        InitData();
    }

    /// <summary>
    /// Makes exactly one character available, chosen by its position in allCharacters (equal to its
    /// ID for the built-in entries). Example: SetOnlyPlayer(12) leaves allCharactersAvailable
    /// holding only the entry named Orc_archer. A pos outside the list throws
    /// ArgumentOutOfRangeException at the Add below, after the flags are already cleared and the
    /// available list emptied, so a bad call leaves no character available.
    /// </summary>
    public void SetOnlyPlayer(int pos)
    {
        // Clearing every flag first means a later SetAvailableCharacters call rebuilds the same
        // single-entry list instead of restoring earlier choices.
        for (int i = 0; i < allCharacters.Count; i++) {
            allCharacters[i].Available = false;
        }

        // The clear must come before the Add so the chosen character ends up at position 0, which
        // is where GetFirstCharacter looks.
        allCharactersAvailable.Clear ();
        allCharactersAvailable.Add (allCharacters[pos]);
        // The entry at position 0 and allCharacters[pos] are the same object, so both assignments
        // set one flag.
        allCharactersAvailable[0].Available = true;
        allCharacters[pos].Available = true;
        // Only the chosen character gets this behaviour; every other entry keeps whatever value it
        // already had, because nothing here resets it.
        allCharacters[pos].mySurvivalBehaviour = MyAiBehaviour.MecanimControllerAnimBased;
    }

    /// <summary>
    /// Builds the list afresh with 59 characters with IDs 0 to 58, where each ID equals its index in
    /// allCharacters. Lookups by index such as SetOnlyPlayer and AddCharacterAndGetID depend on
    /// that match, so new entries must keep IDs contiguous and in order.
    /// </summary>
    void InitializeCharacters() {
        // One variable is reused for each entry in the region; each entry is a fresh object, so
        // reassigning it does not change entries already added.
        OldCharacterData blueCharacter;
        // Clearing makes a rebuild replace the list rather than append to it. Anything added
        // earlier through AddCharacter is dropped, and so are flag or behaviour changes made on
        // the old objects, such as a SetOnlyPlayer choice. allCharactersAvailable still points at
        // the old objects until the rebuild at the end of this method.
        allCharacters.Clear();

        #region Blue
        // Every entry below follows the same recipe: a new object, the next ID, IsAnimator true,
        // the same string for Name and PrefabPath, the text No Description, a death sound chosen
        // by the name's prefix, the shared sword-hit attack sound, and identical stats of Strength
        // 30, ArmorRating 3, Dexterity 15, Vitality 25 and Astral 20.
        blueCharacter = new OldCharacterData ();
        // The twelve entries in this region take IDs 0 to 11 and all use the HumanDeath sound.
        blueCharacter.ID = 0;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_archer";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_archer";
        // The death sound goes by the name's prefix: BRB and WK entries use HumanDeath, Orc
        // entries OrcDeath and UD entries UndeadDeath.
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        // Load runs only after every field of this entry has been assigned and before the entry
        // joins the list, the same order used for every entry in this method.
        blueCharacter.Load ();
        // The order of the Add calls fixes each entry's position, so an entry inserted out of
        // order would break the position-equals-ID match that index lookups rely on.
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 1;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_druid";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_druid";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 2;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_Heavy_Cavalry";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_Heavy_Cavalry";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 3;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_heavy_infantry_A";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_heavy_infantry_A";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 4;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_heavy_infantry_B";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_heavy_infantry_B";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 5;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_Light_Cavalry";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_Light_Cavalry";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 6;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_light_infantry_A";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_light_infantry_A";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 7;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_light_infantry_B";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_light_infantry_B";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 8;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_Mounted_mage";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_Mounted_mage";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 9;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_spearman_A";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_spearman_A";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 10;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_spearman_B";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_spearman_B";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        blueCharacter = new OldCharacterData ();
        blueCharacter.ID = 11;
        blueCharacter.IsAnimator = true;
        blueCharacter.Name = "BRB_wizard";
        blueCharacter.Description = "No Description";
        blueCharacter.PrefabPath = "BRB_wizard";
        blueCharacter.AudioDeathPath = "Soldier/HumanDeath";
        blueCharacter.AudioAttackPath = "Soldier/sword hit";
        blueCharacter.Strength = 30;
        blueCharacter.ArmorRating = 3f;
        blueCharacter.Dexterity = 15;
        blueCharacter.Vitality = 25;
        blueCharacter.Astral = 20;

        blueCharacter.Load ();
        allCharacters.Add (blueCharacter);

        #endregion

        #region Orc
        // The eight Orc entries take IDs 12 to 19 and all use the OrcDeath sound.
        OldCharacterData orcCharacter;

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 12;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_archer";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_archer";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 13;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_heavy_infantry";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_heavy_infantry";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 14;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_HeavyCavalry";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_HeavyCavalry";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 15;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_light_infantry";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_light_infantry";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 16;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_LightCavalry";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_LightCavalry";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 17;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_MountedShaman";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_MountedShaman";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 18;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_shaman";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_shaman";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        orcCharacter = new OldCharacterData ();
        orcCharacter.ID = 19;
        orcCharacter.IsAnimator = true;
        orcCharacter.Name = "Orc_spearman";
        orcCharacter.Description = "No Description";
        orcCharacter.PrefabPath = "Orc_spearman";
        orcCharacter.AudioDeathPath = "Soldier/OrcDeath";
        orcCharacter.AudioAttackPath = "Soldier/sword hit";
        orcCharacter.Strength = 30;
        orcCharacter.ArmorRating = 3f;
        orcCharacter.Dexterity = 15;
        orcCharacter.Vitality = 25;
        orcCharacter.Astral = 20;

        orcCharacter.Load ();
        allCharacters.Add (orcCharacter);

        #endregion

        #region Undead
        // The thirteen undead entries take IDs 20 to 32 and all use the UndeadDeath sound.
        OldCharacterData undeadCharacter;

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 20;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_archer_A";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_archer_A";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 21;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_archer_B";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_archer_B";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 22;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_heavy_cavalry";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_heavy_cavalry";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 23;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_heavy_infantry_A";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_heavy_infantry_A";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 24;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_heavy_infantry_B";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_heavy_infantry_B";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 25;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_light_cavalry";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_light_cavalry";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 26;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_light_infantry_A";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_light_infantry_A";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 27;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_light_infantry_B";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_light_infantry_B";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 28;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_mage_A";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_mage_A";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 29;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_mage_B";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_mage_B";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 30;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_mage_mounted";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_mage_mounted";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 31;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_spearman_A";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_spearman_A";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);

        undeadCharacter = new OldCharacterData ();
        undeadCharacter.ID = 32;
        undeadCharacter.IsAnimator = true;
        undeadCharacter.Name = "UD_spearman_B";
        undeadCharacter.Description = "No Description";
        undeadCharacter.PrefabPath = "UD_spearman_B";
        undeadCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        undeadCharacter.AudioAttackPath = "Soldier/sword hit";
        undeadCharacter.Strength = 30;
        undeadCharacter.ArmorRating = 3f;
        undeadCharacter.Dexterity = 15;
        undeadCharacter.Vitality = 25;
        undeadCharacter.Astral = 20;

        undeadCharacter.Load ();
        allCharacters.Add (undeadCharacter);
        #endregion

        #region White knight
        // The sixteen entries in this region take IDs 33 to 48 and use the HumanDeath sound.
        OldCharacterData wkCharacter;

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 33;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_heavy_cavalry";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_heavy_cavalry";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 34;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_heavy_infantry_A";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_heavy_infantry_A";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 35;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_heavy_infantry_B";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_heavy_infantry_B";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 36;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_light_archer_A";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_light_archer_A";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 37;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_light_archer_B";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_light_archer_B";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 38;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_light_cavalry";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_light_cavalry";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 39;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_light_infantry_A";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_light_infantry_A";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 40;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_light_infantry_B";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_light_infantry_B";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 41;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_mage_A";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_mage_A";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 42;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_mage_B";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_mage_B";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 43;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_mounted_mage";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_mounted_mage";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 44;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_mounted_priest";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_mounted_priest";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 45;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_priest";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_priest";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 46;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_spearman_A";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_spearman_A";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 47;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WK_spearman_B";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WK_spearman_B";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        wkCharacter = new OldCharacterData ();
        wkCharacter.ID = 48;
        wkCharacter.IsAnimator = true;
        wkCharacter.Name = "WWK_light_archer_B";
        wkCharacter.Description = "No Description";
        wkCharacter.PrefabPath = "WWK_light_archer_B";
        wkCharacter.AudioDeathPath = "Soldier/HumanDeath";
        wkCharacter.AudioAttackPath = "Soldier/sword hit";
        wkCharacter.Strength = 30;
        wkCharacter.ArmorRating = 3f;
        wkCharacter.Dexterity = 15;
        wkCharacter.Vitality = 25;
        wkCharacter.Astral = 20;

        wkCharacter.Load ();
        allCharacters.Add (wkCharacter);

        #endregion

        #region RAMS
        // The last ten entries, IDs 49 to 58, mix prefixes from every faction; each keeps the
        // death sound of its prefix rather than one sound for the whole region.
        OldCharacterData ravenCharacter;

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 49;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "BRB_workerBag";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "BRB_workerBag";
        ravenCharacter.AudioDeathPath = "Soldier/HumanDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 50;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "BRB_workerWood";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "BRB_workerWood";
        ravenCharacter.AudioDeathPath = "Soldier/HumanDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 51;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "Orc_Catapult";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "Orc_Catapult";
        // Orc-prefixed entries in this region use OrcDeath, the same sound as the Orc region.
        ravenCharacter.AudioDeathPath = "Soldier/OrcDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 52;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "Orc_worker";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "Orc_worker";
        ravenCharacter.AudioDeathPath = "Soldier/OrcDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 53;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "Orc_workerBag";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "Orc_workerBag";
        ravenCharacter.AudioDeathPath = "Soldier/OrcDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 54;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "Orc_workerWood";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "Orc_workerWood";
        ravenCharacter.AudioDeathPath = "Soldier/OrcDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 55;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "UD_worker_A";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "UD_worker_A";
        // UD-prefixed entries here use UndeadDeath, matching the undead region.
        ravenCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 56;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "UD_worker_B";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "UD_worker_B";
        ravenCharacter.AudioDeathPath = "Soldier/UndeadDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 57;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "WK_Catapult";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "WK_Catapult";
        // WK-prefixed entries here use HumanDeath, matching the white knight region.
        ravenCharacter.AudioDeathPath = "Soldier/HumanDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);

        ravenCharacter = new OldCharacterData ();
        ravenCharacter.ID = 58;
        ravenCharacter.IsAnimator = true;
        ravenCharacter.Name = "WK_worker";
        ravenCharacter.Description = "No Description";
        ravenCharacter.PrefabPath = "WK_worker";
        ravenCharacter.AudioDeathPath = "Soldier/HumanDeath";
        ravenCharacter.AudioAttackPath = "Soldier/sword hit";
        ravenCharacter.Strength = 30;
        ravenCharacter.ArmorRating = 3f;
        ravenCharacter.Dexterity = 15;
        ravenCharacter.Vitality = 25;
        ravenCharacter.Astral = 20;

        ravenCharacter.Load ();
        allCharacters.Add (ravenCharacter);
        #endregion

        // Nothing in this method sets Available, so which of the 59 fresh entries end up in
        // allCharactersAvailable depends on the value each new OldCharacterData starts with.
        SetAvailableCharacters ();
    }

    /// <summary>
    /// Rebuilds allCharactersAvailable from scratch by walking allCharacters in order and keeping
    /// entries whose Available flag is set. Example: if only IDs 3 and 7 are flagged, the result is
    /// those two entries, so ID 7 sits at position 1. A null entry in allCharacters would throw
    /// here when its flag is read.
    /// </summary>
    public void SetAvailableCharacters()
    {
        // Clearing first keeps repeated calls from duplicating entries; if no flag is set the list
        // is left empty.
        allCharactersAvailable.Clear();
        foreach (OldCharacterData characterData in allCharacters)
        {
            if (characterData.Available)
            {
                allCharactersAvailable.Add(characterData);
            }
        }
    }

    /// <summary>
    /// Swaps the entry in allCharacters that has the same ID for the object passed in. The
    /// available list is not touched and may still hold the replaced object, so
    /// SetAvailableCharacters must run afterwards for the new object to appear there; whether it
    /// does then depends on its own Available flag.
    /// </summary>
    public void CopyCharDataFromAvailable (OldCharacterData charData)
    {
        // FindIndex returns the first match, so if two entries share an ID only the first one is
        // replaced; it returns -1 when none matches.
        var tempIndex = allCharacters.FindIndex (g => g.ID == charData.ID);

        // When no entry has the ID the call does nothing; it never appends.
        if (tempIndex >= 0)
        {
            allCharacters[tempIndex] = charData;
        }
    }

    /// <summary>
    /// Looks only in allCharactersAvailable, so an existing character whose flag was false at the
    /// last rebuild comes back as null, the same result as an unknown ID. GetFromAllCharDataById
    /// covers the full list.
    /// </summary>
    public OldCharacterData GetCharDataById(int id)
    {
        return allCharactersAvailable.FirstOrDefault(g => g.ID == id);
    }

    /// <summary>
    /// Scans the available list in order and returns the position of the first entry whose id
    /// member matches, or -1 if none does. The result is a position in allCharactersAvailable, not
    /// in allCharacters: with only IDs 3 and 7 available, asking for 7 gives 1.
    /// </summary>
    public int GetCharacterIndexByID(int id)
    {
        int result = -1;
        for (int i = 0; i < allCharactersAvailable.Count; i++)
        {
            if (allCharactersAvailable[i].id == id)
            {
                result = i;
                break;
            }
        }
        return result;
    }

    /// <summary>
    /// Searches the full list regardless of availability and returns the first entry with that ID,
    /// or null when none has it.
    /// </summary>
    public OldCharacterData GetFromAllCharDataById(int id)
    {
        return allCharacters.FirstOrDefault (g => g.ID == id);
    }

    /// <summary>
    /// Looks only among available characters and compares names with ordinary string equality,
    /// which is exact and case-sensitive, so orc_archer does not find Orc_archer. Returns the first
    /// match or null.
    /// </summary>
    public OldCharacterData GetCharacterDataByName (string name)
    {
        return allCharactersAvailable.FirstOrDefault (g => g.Name == name);
    }

    /// <summary>
    /// Returns the entry at position 0 of the available list, which after SetOnlyPlayer is the
    /// chosen character. An empty available list throws ArgumentOutOfRangeException instead of
    /// returning null.
    /// </summary>
    public OldCharacterData GetFirstCharacter()
    {
        return allCharactersAvailable [0];
    }

    /// <summary>
    /// Turns a position in allCharactersAvailable into that character's ID. Example: with available
    /// IDs 3 and 7, position 1 gives 7.
    /// </summary>
    public int GetCharacterForPositionInAvailableList (int posInList) {
		// A position outside the list throws ArgumentOutOfRangeException here, so the -1 below is
		// returned only when the slot itself holds null.
		OldCharacterData charData = allCharactersAvailable [posInList];
        if (charData != null)
        {
            return charData.ID;
        }
        return -1;
	}

    /// <summary>
    /// Appends the entry as given, without assigning an ID or touching its Available flag, and does
    /// not update allCharactersAvailable. Unless the caller sets ID to the current count, the
    /// position-equals-ID match used by index lookups no longer holds for this entry.
    /// </summary>
    public void AddCharacter(OldCharacterData newCharacterData)
    {
        allCharacters.Add(newCharacterData);
    }

    /// <summary>
    /// Appends a character, giving it the next ID and returning that ID. Example: with the 59
    /// built-in entries, Count is 59, so the new entry gets ID 59 and lands at position 59.
    /// </summary>
    public int AddCharacterAndGetID(OldCharacterData newCharacterData)
    {
        // The ID is read from Count before the Add, so it equals the position the entry is about
        // to occupy.
        newCharacterData.ID = allCharacters.Count;
        // The new entry starts hidden: it joins allCharactersAvailable only after its flag is set
        // and SetAvailableCharacters runs.
        newCharacterData.Available = false;
        allCharacters.Add(newCharacterData);
        return newCharacterData.ID;
    }

    /// <summary>
    /// Returns the position in allCharactersAvailable of the first entry whose ID matches, or -1.
    /// </summary>
    public int GetPositionInAvailableForId(int skinId)
    {
        // When no entry matches, FirstOrDefault gives null and IndexOf of null returns -1, because
        // the list holds no null entry after a normal rebuild.
        return allCharactersAvailable.IndexOf(allCharactersAvailable.FirstOrDefault(g => g.ID == skinId));
    }

    #region Decks - Maps
    /// <summary>
    /// Linear search of allDecks by the deck's id field; returns null when no deck matches, which
    /// is the result for every ID whenever allDecks is empty.
    /// </summary>
    public Deck GetDeckById(int id)
    {
        return allDecks.FirstOrDefault(g => g.id == id);
    }

    /// <summary>
    /// Picks a deck uniformly at random whether it is locked or not. With the integer overload of
    /// Random.Range the upper bound is exclusive, so for 11 decks the index runs 0 to 10.
    /// </summary>
    public Deck GetRandomDeck()
    {
        // With no decks, Random.Range(0, 0) returns 0 and the indexer throws
        // ArgumentOutOfRangeException, so callers need a non-empty deck list first.
        return allDecks[UnityEngine.Random.Range(0, allDecks.Count)];
    }

    /// <summary>
    /// Builds the catalogue only while allDecks is empty, so a second call after a successful build
    /// does nothing. For any gameplay other than LudoStandard the character list is built but
    /// allDecks stays empty, so every later call builds the character list again.
    /// </summary>
    public void InitData()
    {
        if (allDecks.Count == 0)
        {
            // The character list is rebuilt before the gameplay switch, so it is filled for every
            // gameplay, including ones that add no decks or maps.
            InitializeCharacters();
            // The gameplay is read only when the guard passes, so changing Constants.GAMEPLAY
            // after a LudoStandard build has no effect while allDecks still holds decks.
            switch (Constants.GAMEPLAY)
            {
                case Gameplay.LudoStandard:
                    SetLudoStandardData();
                    break;
                case Gameplay.LudoFight:
                    SetLudoFightData();
                    break;
                case Gameplay.SnakesAndLaddersStandard:
                    SetSnakesAndLaddersStandardData();
                    break;
                case Gameplay.PathBased:
                    SetPathBasedData();
                    break;
                case Gameplay.PathWorlds:
                    SetPathWorldsData();
                    break;
                case Gameplay.PathGarroza:
                    SetPathGarrozaData();
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Fills allDecks and allMaps for the LudoStandard gameplay. Eleven decks of four characters
    /// each are built, and each deck's id matches its position in allDecks and the number in its
    /// name and texture path.
    /// </summary>
    private void SetLudoStandardData()
    {
        //initialize the decks
        #region Decks
        {
            // Clearing first keeps a repeated call from duplicating decks, and it also undoes any
            // earlier unlocks, since every deck gets its starting Unlocked value again.
            allDecks.Clear();
            // Decks 0 to 7 take consecutive blocks of four IDs starting at 0, so deck n holds IDs
            // 4n to 4n+3; deck 0 holds 0 to 3. Only decks 0 and 2 start unlocked, and every deck
            // has a price of 1000.
            Deck deck = new Deck()
            {
                id = 0,
                deckName = "Deck0",
                characters = new int[] { 0, 1, 2, 3 },
                texturePath = "Decks/Deck0",
                Unlocked = true,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 1,
                deckName = "Deck1",
                characters = new int[] { 4, 5, 6, 7 },
                texturePath = "Decks/Deck1",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            // The second deck that starts unlocked, so GetAvailableDecks returns decks 0 and 2
            // before any unlock method runs.
            deck = new Deck()
            {
                id = 2,
                deckName = "Deck2",
                characters = new int[] { 8, 9, 10, 11 },
                texturePath = "Decks/Deck2",
                Unlocked = true,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 3,
                deckName = "Deck3",
                characters = new int[] { 12, 13, 14, 15 },
                texturePath = "Decks/Deck3",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 4,
                deckName = "Deck4",
                characters = new int[] { 16, 17, 18, 19 },
                texturePath = "Decks/Deck4",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 5,
                deckName = "Deck5",
                characters = new int[] { 20, 21, 22, 23 },
                texturePath = "Decks/Deck5",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 6,
                deckName = "Deck6",
                characters = new int[] { 24, 25, 26, 27 },
                texturePath = "Decks/Deck6",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 7,
                deckName = "Deck7",
                characters = new int[] { 28, 29, 30, 31 },
                texturePath = "Decks/Deck7",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            // The ID blocks stop being consecutive here: ID 32 is skipped, deck 8 starts at 33,
            // and decks 9 and 10 continue in blocks of four to 44. IDs 32 and 45 to 58 belong to
            // no deck.
            deck = new Deck()
            {
                id = 8,
                deckName = "Deck8",
                characters = new int[] { 33, 34, 35, 36 },
                texturePath = "Decks/Deck8",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 9,
                deckName = "Deck9",
                characters = new int[] { 37, 38, 39, 40 },
                texturePath = "Decks/Deck9",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

            deck = new Deck()
            {
                id = 10,
                deckName = "Deck10",
                characters = new int[] { 41, 42, 43, 44 },
                texturePath = "Decks/Deck10",
                Unlocked = false,
                price = 1000
            };
            allDecks.Add(deck);

        }
        #endregion

        // Only maps 0 and 1 start unlocked. Each map sets both Price and price; Price is the
        // property over price, so the later price = 2000 is the one that stands.
        allMaps.Clear();
        // Each map's ID matches its position in allMaps, and its TexturePath is Maps/ followed by
        // its Name.
        Map map = new Map()
            {
                ID = 0,
                Price = 20,
                Unlocked = true,
                Name = "Ruins",
                TexturePath = "Maps/Ruins",
                PathToAudio = "Time_for_Battle__30s_Loop",
                mapDescription = "bla bla",
                price = 2000
            };
        allMaps.Add(map);

        map = new Map()
        {
            ID = 1,
            Price = 20,
            Unlocked = true,
            Name = "Woods",
            TexturePath = "Maps/Woods",
            PathToAudio = "remake",
            mapDescription = "bla bla",
            price = 2000
        };
        allMaps.Add(map);

        map = new Map()
        {
            ID = 2,
            Price = 20,
            Unlocked = false,
            Name = "Winter",
            TexturePath = "Maps/Winter",
            PathToAudio = "Gathering_of_the_Dark_Hordes__1_Min_Loop",
            mapDescription = "bla bla",
            price = 2000
        };
        allMaps.Add(map);

        // The Haunted map reuses the Winter map's audio path, so both play the same track.
        map = new Map()
        {
            ID = 3,
            Price = 20,
            Unlocked = false,
            Name = "Haunted",
            TexturePath = "Maps/Haunted",
            PathToAudio = "Gathering_of_the_Dark_Hordes__1_Min_Loop",
            mapDescription = "bla bla",
            price = 2000
        };
        allMaps.Add(map);
    }

    private void SetLudoFightData()
    {
        
    }

    private void SetSnakesAndLaddersStandardData()
    {
        
    }

    private void SetPathBasedData()
    {
        
    }

    private void SetPathWorldsData()
    {
        
    }

    private void SetPathGarrozaData()
    {
        
    }

    /// <summary>
    /// Returns a new list of the unlocked decks in allDecks order; after SetLudoStandardData alone
    /// that is decks 0 and 2. Adding to or removing from the returned list leaves allDecks alone,
    /// but the Deck objects are shared, so changing a field on one changes the catalogue entry.
    /// </summary>
    public List<Deck> GetAvailableDecks()
    {
        // A fresh list is built on each call, so an empty result means no deck is unlocked or
        // allDecks is empty, never a stale cache.
        var availableDecks = new List<Deck>();
        for (int i = 0; i < allDecks.Count; i++)
        {
            if (allDecks[i].Unlocked)
            {
                availableDecks.Add(allDecks[i]);
            }
        }
        return availableDecks;
    }

    /// <summary>
    /// Marks every deck currently in allDecks as unlocked. It does nothing on an empty list, and a
    /// later SetLudoStandardData call puts the starting flags back.
    /// </summary>
    public void UnlockAllDecks()
    {
        for (int i = 0; i < allDecks.Count; i++)
        {
            allDecks[i].Unlocked = true;
        }
    }

    /// <summary>
    /// Marks every map currently in allMaps as unlocked; like the deck version it does nothing on
    /// an empty list and is undone if the maps are rebuilt.
    /// </summary>
    public void UnlockAllMaps()
    {
        for (int i = 0; i < allMaps.Count; i++)
        {
            allMaps[i].Unlocked = true;
        }
    }

    /// <summary>
    /// Unlocks maps and then decks; the two lists are independent, so the order of the calls does
    /// not change the result.
    /// </summary>
    public void UnlockAllMapsAndDecks()
    {
        UnlockAllMaps();
        UnlockAllDecks();
    }
    #endregion
}
