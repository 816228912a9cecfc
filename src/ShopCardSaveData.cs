/// <summary>
/// A card of the day's shop: an item, skill or pet serial number, whether it is a skill card, and
/// whether it was bought.
/// </summary>
[System.Serializable]
public class ShopCardSaveData
{
    public int nSN;
    public bool bSkill;
    public bool bGet;
}
