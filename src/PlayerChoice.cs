/*
 * Registers itself as the choice of the Troops component on its parent in Awake, and copies that
 * component's color.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChoice : MonoBehaviour
{
    public GameObject arrow;
    public GameObject ai;
    public GameObject human;

    public Turn color;

	void Awake ()
    {
        Troops tr = transform.parent.GetComponent<Troops>();
        tr.choice = this;
        color = tr.color;
    }

    void Update()
    {
    }
}
