using System;

/// <summary>
/// One item: ItemID tells items apart, TypeOfItem is its kind (0 to 34), isUse is 1 while a hero
/// wears it.
/// </summary>
[Serializable]
public class ItemController
{
    public int ItemID;
    public int TypeOfItem;
    public int LevelItem;
    public int isUse;

    public static ItemController Create(int itemID, int typeOfItem, int levelItem, int isUse)
    {
        ItemController item = new ItemController();
        item.ItemID = itemID;
        item.TypeOfItem = typeOfItem;
        item.LevelItem = levelItem;
        item.isUse = isUse;
        return item;
    }
}
