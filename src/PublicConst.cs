/*
 * Game-wide values shared through static members of PublicConst: asset path strings, layer
 * numbers, numeric bases and indices, counts, and runtime state such as the current scene data,
 * scene type and scene index. Most members are static but neither const nor readonly, so any code
 * can reassign them at run time and every reader sees the new value. Only the const members are
 * fixed at compile time and copied into the code that uses them.
 */
using System.Collections.Generic;
using UnityEngine;

public class PublicConst
{
    /// <summary>
    /// This is unset until code assigns it, so it is null before that.
    /// </summary>
    public static CopeSceneData m_aCurCopeScene;
    public const string TAG_UIROOT = "UIRoot";
    public const string TAG_UIHIDEROOT = "Hide";

    /// <summary>
    /// Right is copied from Vector2.right, which is (1, 0), but as a plain static field it can be
    /// overwritten.
    /// </summary>
    public static Vector2 Right = Vector2.right;
     // 玩家层
    public static int PlayerLayer = 9;
    // 敌人层
    public static int EnemyLayer = 10;
    // 墙层
    public static int WallLayer = 11;

    // 子弹层
    public static int BullteLayer = 12;

    /// <summary>
    /// 5 is the index of Unity's built-in UI layer.
    /// </summary>
    public static int LAYER_UI    = 5;
    public static int LAYER_HideUI = 9;

    public const string MAIN_CAMERA = "MainCamera";

    /// <summary>
    /// MaxValue is 100,000,000, so even two of them add to 200,000,000, well within int's limit of
    /// about 2.1 billion.
    /// </summary>
    public const int MaxValue = 100000000;

    public static bool bADError = false;
    public static bool bGameStart   = true;

    public static string TipsPath = "DesignData/Tips/Tips";

    public static string PuTongPath             = "DesignData/MonsterPath/PuTong";
    public static string JingYingPath           = "DesignData/MonsterPath/JingYing";
    public static string BossPath               = "DesignData/MonsterPath/Boss";

    public static string TaFangPuTongPath       = "DesignData/MonsterPath/TaFang_PuTong";
    public static string TaFangJingYingPath     = "DesignData/MonsterPath/TaFang_JingYing";
    public static string TaFangBossPath         = "DesignData/MonsterPath/TaFang_Boss";
    public static string TaFangSkillPath        = "DesignData/TaFang_Skill/TaFang_skill";
    public static string TaFangEnemySkillPath   = "DesignData/TaFang_Skill/TaFang_enemyskill";
    /// <summary>
    /// This buff folder path, like RandomBuffPath, WujinRandomBuffPath and ItemDataPath, ends in a
    /// slash, so a file name can be appended directly. The other paths do not end in a slash.
    /// </summary>
    public static string TaFangRandomBuffPath   = "DesignData/Buff/TaFang_buff/";


    public static string DaluandouPath          = "DesignData/MonsterPath/Daluandou";
    public static string DaluandouSkillPath     = "DesignData/DaluandouSkill/daluandouskill";
    public static string DaluandouBuffPath      = "DesignData/DaluandouSkill/daluandoubuff";

    public static string GouFeiPath             = "DesignData/MonsterPath/GouFeiPath";
    public static string SpeiceEnemyPath        = "DesignData/MonsterPath/SpeiceEnemyPath";

    public static string GouFeiBuffPath         = "DesignData/Goufeibuff";

    public static string RandomPetPath          = "DesignData/RandomPet/RandomPetPath";
    public static string GodSkillPath           = "DesignData/GodSkill";
    public static string PetPath                = "DesignData/Pet";
    public static string PlayerSkillPath        = "DesignData/Skill";
    public static string HeroSkillPath          = "DesignData/HeroSkill";
    public static string RandomBuffPath         = "DesignData/Buff/RandomBuff/";
    public static string WujinRandomBuffPath    = "DesignData/Buff/wujin/";

    public static string CopeScenePath          = "DesignData/CopeScene";
    public static string WujingCopeScenePath    = "DesignData/WujingCopeScene";

    public static float fDeltaTime              = 0;

    public static string BaotouBuffPath      = "DesignData/Buff/baotouxuanyun";
    public static string WudiBuffPath           = "DesignData/Buff/miansiwudi";
    public static string FuhuoBuffPath          = "DesignData/Buff/fuhuojiaxue";

	public static string ConfigDataPath	=  "DesignData/ConfigData";
    public static string ItemDataPath = "DesignData/ItemData/";

	public static string ChengJiuDataPath	=  "DesignData/Json/chengjiu";
	public static string RandomGlobeDataPath	=  "DesignData/Json/randomglobe";
	public static string HeroDataPath	=  "DesignData/Json/hero";


    public static int AllShuijin                = 10;
	/// <summary>
	/// The list starts empty, and as a shared static it keeps every addition for as long as the
	/// program runs.
	/// </summary>
	public static List<int> ltInitOpenSkill 	=  new List<int>();



    /// <summary>
    /// Icon paths join an atlas path and a sprite name with a colon, for example
    /// Prefer/UI/Atlas/SkillIcon followed by daodan.
    /// </summary>
    public static string DaodanIconPath             = "Prefer/UI/Atlas/SkillIcon:daodan";
    public static string GoldIconPath                  = "Prefer/UI/Atlas/SkillIcon:GoldIcon";
    public static string GoldIcon1Path                  = "Prefer/UI/Atlas/SkillIcon:GoldIcon1";
 
    public static string HeroIconPath               = "Prefer/UI/Atlas/HeroIcon:hero";
    public static string PetSuiPianPath             = "Prefer/UI/Atlas/PetIcon:petsuipian";


    /// <summary>
    /// PetSNStart (6000) is 5000 above SkillSNStart (1000).
    /// </summary>
    public static int  PetSNStart = 6000;
    public static int SkillSNStart = 1000;


    public static bool bShowAD = false;
    public static bool bShowLoading = false;

    public static int  AddShuijinNum            =   1;


    /// <summary>
    /// nDefenseScale is an int, so dividing another int by it truncates: 999 / 1000 gives 0 unless
    /// one side is first converted to float.
    /// </summary>
    public static int nDefenseScale                     = 1000;


    public static float SkipAD      = 0.5f;


    public static int PetNumLv1 = 30;
    public static int PetNumLv2 = 50;
    public static int PetNumLv3 = 100;
    public static int PetNumLv4 = 200;

    public static int HeroNum   = 100;

    /// <summary>
    /// These const indices take 0 to 6 and 8, PetWeightIndexStart takes 7, and AllWeightIndex is
    /// 11, three above the highest of them.
    /// </summary>
    public const int DaodanKaSN = 0;
    public const int JinbiKaSN = 1;
    public const int HeroDebrisSN = 2;

    public const int PetDebris0SN = 3;
    public const int PetDebris1SN = 4;
    public const int PetDebris2SN = 5;
    public const int PetDebris3SN = 6;
    public const int MoShiSN      = 8;
    public const int PetWeightIndexStart = 7;
 
    public static string MoShiIconPath             = "Prefer/UI/Atlas/HeroIcon:moshi";

    public const int AllWeightIndex               = 11;

    /// <summary>
    /// Until it is assigned, this holds the enum member whose underlying value is 0.
    /// </summary>
    public static T_CopeSceneType m_eCurSceneType;

    public static int m_nCurCopeSceneIndex = 0;
        

}
