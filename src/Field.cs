using UnityEngine;

/// <summary>
/// One place on the board. allNext holds the fields a soldier may step to from here; a switcher
/// field branches into a colour's destination fields.
/// </summary>
public class Field : MonoBehaviour
{
    public int id;
    public Field[] allNext;
    public bool switcher;
    public PosOnField fieldPlace;
    public bool populated;

    private Soldier owner;

    /// <summary>
    /// The soldier standing here. populated follows it, so a field left by its owner is free again.
    /// </summary>
    public Soldier Owner
    {
        get
        {
            return owner;
        }
        set
        {
            owner = value;
            populated = owner != null;
        }
    }

    // Start runs after every Awake in the scene, so GameController.instance is set by then.
    void Start()
    {
        GameController.instance.SetField(id, this);
    }
}
