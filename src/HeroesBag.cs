using System;

/// <summary>
/// A hero's six equipment slots, holding bag ItemIDs; -1 is an empty slot. BagID is the hero id.
/// </summary>
[Serializable]
public class HeroesBag
{
    public int BagID;
    public int IDItem1;
    public int IDItem2;
    public int IDItem3;
    public int IDItem4;
    public int IDItem5;
    public int IDItem6;

    public static HeroesBag Create(int bagID, int idItem1, int idItem2, int idItem3, int idItem4, int idItem5, int idItem6)
    {
        HeroesBag bag = new HeroesBag();
        bag.BagID = bagID;
        bag.IDItem1 = idItem1;
        bag.IDItem2 = idItem2;
        bag.IDItem3 = idItem3;
        bag.IDItem4 = idItem4;
        bag.IDItem5 = idItem5;
        bag.IDItem6 = idItem6;
        return bag;
    }
}
