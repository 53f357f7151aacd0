/*
 * UI panel component whose OpenPanel runs the OnOpen listeners.
 */
using UnityEngine.Events;
using UnityEngine;
using UnityEngine.UI;

public class OnePanel : MonoBehaviour
{

    public string previous;
    public UnityEvent OnOpen;
    public delegate void onStart();

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }

    public void OpenPanel ()
    {
        if (OnOpen != null)
        {
            OnOpen.Invoke();
            // RemoveAllListeners clears listeners added from code, so each of those fires on one
            // open only. Listeners set in the Inspector are not removed.
            OnOpen.RemoveAllListeners();
        }
    }

    public void PopulateCoins()
    {
    }

    void ShowMaps()
    {

    }

    public void SetMap()
    {
    }
}
