/*
 * Holds in-app purchase catalogue data: two serializable record types whose private fields carry
 * SerializeField, so Unity stores them while other code reads and writes them through plain
 * properties, plus a component that keeps its GameObject alive across scene loads. InAppItem pairs
 * an amount of coins with a price, SKU, picture path and a Crystal or Chip type.
 * InAppNonConsumable adds an id, an InAppType and a list of SKUs.
 */
using System;
using UnityEngine;

public class InAPP : MonoBehaviour {

    void Awake() {
        // Applies to the whole GameObject, so it survives scene changes.
        DontDestroyOnLoad(this);
    }
}

[Serializable]
public class InAppItem {
    [SerializeField]
    private int coins;
    [SerializeField]
    private string price;
    [SerializeField]
    private string sku_item;
    [SerializeField]
    private string pictureSprite;
    [SerializeField]
    private bool active;

    public enum Type {
        Crystal,
        Chip
    }

    public Type myType;

    /// <summary>
    /// Parameterless form for serialization; it leaves active false, while the full constructor
    /// sets Active to true.
    /// </summary>
    public InAppItem() {
    }

    public InAppItem(int tCoins, string tPrice, string tSku, string tPictureSprite) {
        Coins = tCoins;
        Price = tPrice;
        Sku_item = tSku;
        PathToPicture = tPictureSprite;
        Active = true;
    }

    public int Coins {
        get {
            return this.coins;
        }
        set {
            this.coins = value;
        }
    }

    public string Price {
        get {
            return this.price;
        }
        set {
            this.price = value;
        }
    }

    public string Sku_item {
        get {
            return this.sku_item;
        }
        set {
            this.sku_item = value;
        }
    }


    /// <summary>
    /// Reads and writes the pictureSprite field.
    /// </summary>
    public string PathToPicture {
        get {
            return this.pictureSprite;
        }
        set {
            this.pictureSprite = value;
        }
    }

    public bool Active {
        get {
            return this.active;
        }
        set {
            this.active = value;
        }
    }

}

[Serializable]
public class InAppNonConsumable {
    [SerializeField]
    private string price;
    [SerializeField]
    private int id;
    [SerializeField]
    public InAppType type;
    [SerializeField]
    private string sku_item;
    [SerializeField]
    private bool active;
    [SerializeField]
    private string pictureSprite;
    [SerializeField]
    private string[] allSkus;

    /// <summary>
    /// Parameterless form for serialization; active stays false here, unlike the full constructor.
    /// </summary>
    public InAppNonConsumable() {
    }

    public InAppNonConsumable(string tPrice, int tid, InAppType ttype, string tSku, string tPath, string[] tAllSkus) {
        Price = tPrice;
        Id = tid;
        Type = ttype;
        Sku_item = tSku;
        Active = true;
        PathToPicture = tPath;
        // Stores the caller's array reference, so later changes to that array show through
        // ALLSku_item.
        ALLSku_item = tAllSkus;
    }

    public string Price {
        get {
            return this.price;
        }
        set {
            this.price = value;
        }
    }

    public int Id {
        get {
            return this.id;
        }
        set {
            this.id = value;
        }
    }

    public InAppType Type {
        get {
            return this.type;
        }
        set {
            this.type = value;
        }
    }

    public string Sku_item {
        get {
            return this.sku_item;
        }
        set {
            this.sku_item = value;
        }
    }

    public bool Active {
        get {
            return this.active;
        }
        set {
            this.active = value;
        }
    }

    public string PathToPicture {
        get {
            return this.pictureSprite;
        }
        set {
            this.pictureSprite = value;
        }
    }

    public string[] ALLSku_item {
        get {
            return this.allSkus;
        }
        set {
            this.allSkus = value;
        }
    }
}
