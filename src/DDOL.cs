/*
 * Keeps the GameObject carrying this component alive across scene loads.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
