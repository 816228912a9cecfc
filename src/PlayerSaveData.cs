using System.Collections.Generic;

/// <summary>
/// Everything the save holds. A new save has sound and screen shake on and owns the first hero.
/// </summary>
[System.Serializable]
public class PlayerSaveData
{
    public bool bOpenSound = true;
    public bool bShake = true;
    public bool bFixMoveJoystick;

    public int nSelectHeroSN;
    public int nSelectPetSN;
    public List<int> ltAllGetHero = new List<int>();
    public int nHeroDebrisNum;
    public List<PetSaveData> ltAllGetPet = new List<PetSaveData>();
    /// <summary>
    /// Loose pet fragments by quality, 0 to 3.
    /// </summary>
    public List<int> ltPetDebrisNum = new List<int> { 0, 0, 0, 0 };
    public List<SkillSaveData> ltUnLoackSkillLv = new List<SkillSaveData>();
    public List<int> ltSelectSkill = new List<int>();
    public int nDaodanKa;

    public int nGoldNum;
    public int nAllGoldNum;
    public int nCostGoldNum;

    public int nOpenCopeScene;
    public int nEndLessLayer;
    public int nEndLessStar;
    public int nTongguangshuijin;
    public int nUnLockShuiJinCount;
    public int nFreeADCount;

    public int nShopTime;
    public bool bShopNew;
    public List<ShopCardSaveData> ltShopCard = new List<ShopCardSaveData>();

    public List<ChengJiuSaveData> ltChengJiu = new List<ChengJiuSaveData>();
    public PlayGameSaveData m_aPlayGameSaveData = new PlayGameSaveData();
}
