/// <summary>
/// A pet the player owns.
/// </summary>
[System.Serializable]
public class PetSaveData
{
    public int nSN;
}
