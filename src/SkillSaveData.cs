/// <summary>
/// An unlocked skill and its level; each card of the skill raises the level by one, up to the full
/// level of its design data.
/// </summary>
[System.Serializable]
public class SkillSaveData
{
    public int nSN;
    public int nLv;
}
