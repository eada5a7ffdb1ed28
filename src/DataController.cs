using System.Collections.Generic;

/// <summary>
/// Items is the catalogue (one item per type), ItemBags the items the player owns, HeroesBag one
/// bag per hero.
/// </summary>
public class DataController
{
    public static List<ItemController> Items = new List<ItemController>();
    public static List<ItemController> ItemBags = new List<ItemController>();
    public static List<HeroesBag> HeroesBag = new List<HeroesBag>();

    public static HeroesBag GetListBagByIDHero(int idHero)
    {
        return HeroesBag.Find(x => x.BagID == idHero);
    }

    public static ItemController GetListItemBagByID(int id)
    {
        return ItemBags.Find(x => x.ItemID == id);
    }

    public static ItemController GetInfoItemByType(int type)
    {
        return Items.Find(x => x.TypeOfItem == type);
    }
}
