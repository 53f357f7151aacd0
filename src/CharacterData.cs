/*
 * Serializable data holder for an id, a path and a current position.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


[Serializable]
public class CharacterData
{
    public int id;
    public string path;
    public int currentPosition;
}
