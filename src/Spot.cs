/*
 * Path marker that records the soldier that placed it and its field placement.
 */
using UnityEngine;

public class Spot : MonoBehaviour {
    public Soldier Owner { get; set; }

    public PosOnField fieldPlace = PosOnField.inField;
}
