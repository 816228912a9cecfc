using System.Collections.Generic;

/// <summary>
/// The reward rolls of one kind of enemy: gold, hero fragments, and how many skill or pet items
/// with which weights.
/// </summary>
[System.Serializable]
public class ItemRandomWeight
{
    public int nGoldNum;
    public float fGoldWeight;
    public int nHeroNum;
    public float fHeroWeight;
    public List<int> ltRandomNumWeight = new List<int>();
    public List<float> ltRandomSkillWeight = new List<float>();
    public List<float> ltRandomPetWeight = new List<float>();
}
