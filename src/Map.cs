/*
 * A serializable record of one map: its id, price, unlock flag, name, texture and audio paths, and
 * description. A parameterless constructor is kept for serializers. Properties expose the public
 * fields, except the description.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

[Serializable]
public class Map {

    public int id;
    public int price;
    public bool unlocked;
    public string mapName;
    public string texturePath;
    public string mapDescription;
    public string audioPath;

    public Map()
    { }

    /// <summary>
    /// Every map built here starts unlocked, whatever its price.
    /// </summary>
    public Map (int mapID, int mapPrice, string nameOfMap, string mapTexture, string taudioPath, string mapDescription)
    {
        id = mapID;
        price = mapPrice;
        mapName = nameOfMap;
        texturePath = mapTexture;
        audioPath = taudioPath;
        unlocked = true;
        this.mapDescription = mapDescription;
    }

    public int ID
    {
        get { return id; } set { id = value; }
    }

    public int Price
    {
        get { return price; } set { price = value; }
    }

    public bool Unlocked
    {
        get { return unlocked; } set { unlocked = value; }
    }

    public string Name
    {
        get { return mapName; } set { mapName = value; }
    }

    public string TexturePath
    {
        get { return texturePath; } set { texturePath = value; }
    }

    public string PathToAudio
    {
        get { return audioPath; } set { audioPath = value; }
    }
}
