/*
 * Serializable list of Map entries with an id. FindAndReplace edits a listed map in place.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using UnityEngine.Events;


[Serializable]
public class Maps {

    [SerializeField]
    private int id;

    public List<Map> mapsForGame = new List<Map>(); 

    public Maps() { }

    public int ID
    {
        get { return id; } set { id = value; }
    }

    public List<Map> MapsForGame
    {
        get { return mapsForGame; } set { mapsForGame = value; }
    }

    public void FindAndReplace(int editedMapID, Map newMapData)
    {
        // Matches the first map with the given ID and does nothing if none exists. Only the name
        // and texture path are copied; price, unlock state, audio and description stay as they
        // were.
        Map foundMap = mapsForGame.FirstOrDefault(g => g.ID == editedMapID);
        if (foundMap != null)
        {
            foundMap.Name = newMapData.Name;
            foundMap.TexturePath = newMapData.TexturePath;
        }
    }
}
