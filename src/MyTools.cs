/*
 * Static helpers for a Unity game, shared by combat, map, reward, shop and UI code. Most of them
 * read or write the game's singletons: AllSkillData for configuration, GameData for the player's
 * save, and MapManager and AStartFindPath for the tile grid. Weighted index draws from RandomFun
 * feed the reward builder, the pet roll and the daily shop refresh. GetUpStep and GetCurUpData are
 * always paired, so level 1 gives the start value and each further level adds one step. The
 * description builders format those values into rich-text strings. The rest covers grid sampling,
 * parsing network time, angle and float helpers, and a counter for process-wide IDs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Reflection;
using System;
using System.Net;
using System.Globalization;
using UnityEngine.Networking;

public class MyTools
{
    /// <summary>
    /// Shared counter for every caller of GetGeneralID. It is never reset, so IDs run 101, 102, ...
    /// for the whole process.
    /// </summary>
    static int nID = 100;
    public static int GetGeneralID()
    {
        nID += 1;
        return nID;
    }


    /// <summary>
    /// Unclamped linear interpolation. With f=2, t=6 and fScale 0.25 the result is 3, and a fScale
    /// outside 0..1 extrapolates past the ends.
    /// </summary>
    public static float Lerp(float f, float t, float fScale)
    {
        return f + (t - f) * fScale;
    }

    /// <summary>
    /// Clearing the sign bit keeps the result non-negative after Environment.TickCount wraps past
    /// Int32.MaxValue. For example, -1 becomes 2147483647.
    /// </summary>
    public static int TickCount()
    {
        return Environment.TickCount & Int32.MaxValue;
    }

    public static T DeepCopyByReflection<T>(T obj)
    {
        // Null, strings and value types are returned as they are. Arrays are copied element by
        // element. Other types need a parameterless constructor. Static fields are copied as well.
        // A field whose copy throws keeps its default.
        if (obj == null || obj is string || obj.GetType().IsValueType)
        {
            return obj;
        }
        if (obj is Array arr)
        {
            // Rebuilds the array with the runtime element type. Indexing with GetValue(i) assumes
            // a one-dimensional array.
            Array copy = Array.CreateInstance(obj.GetType().GetElementType(), arr.Length);
            for (int i = 0; i < arr.Length; i++)
                copy.SetValue(DeepCopyByReflection(arr.GetValue(i)), i);
            return (T)(object)copy;
        }
        // The clone is created from the runtime type, so a field declared as a base type still
        // receives an object of the derived type.
        object retval = Activator.CreateInstance(obj.GetType());
        FieldInfo[] fields = obj.GetType().GetFields(BindingFlags.Public |
        BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
        foreach (FieldInfo field in fields)
        {
            try
            { field.SetValue(retval, DeepCopyByReflection(field.GetValue(obj))); }
            catch { }
        }
        return (T)retval;
    }

    public static Vector2 WorldToLocalPointInRectangle(Vector3 vWorldPos)
    {
        Vector2 vOut;
        Vector3 aScreenPos = Camera.main.WorldToScreenPoint(vWorldPos);
        // Converts from world space to screen space through the main camera, then into the local
        // space of the UI root using the UI camera. A pixel position is valid only relative to its
        // camera, so both cameras are needed.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(Singleton<UIManager>.Instance.UIRootRectTransform, aScreenPos, Singleton<UIManager>.Instance.UICamera, out vOut);
        return vOut;
    }
    /// <summary>
    /// Gives the signed angle in degrees, from -180 to 180, measured from PublicConst.Right to v.
    /// Counter-clockwise angles are positive.
    /// </summary>
    public static float GetAngleByDir(Vector2 v)
    {
        return Vector2.SignedAngle(PublicConst.Right, v);
    }

    public static bool IsZero(float f)
    {
        // The tolerance is inclusive, so 0.001 and -0.001 both count as zero.
        return Math.Abs(f) <= 0.001f;

    }
    /// <summary>
    /// A position is floor only if it maps to a grid node and that node is not a wall. A position
    /// off the grid also returns false.
    /// </summary>
    public static bool IsFloot(Vector3 vStartPos)
    {
        NodeItem aNode = Singleton<AStartFindPath>.Instance.getItem(vStartPos);
        if (aNode == null)
        {
            return false;
        }
        if (aNode.bWall)
        {
            return false;
        }
        return true;
    }

    public static Vector3 GetRandomPos(Vector3 vStartPos, int nR)
    {
        // A radius of 0 means anywhere. It returns a random map node and ignores vStartPos
        // completely.
        if (nR == 0)
        {
            return Singleton<MapManager>.Instance.GetRandomNode().vPos;
        }
        NodeItem aNode = Singleton<AStartFindPath>.Instance.getItem(vStartPos);
        if (aNode == null)
        {
            return vStartPos;
        }

        // Makes at most three attempts. If none lands on floor, the start position is returned
        // unchanged, so callers can get back their own position.
        for (int i = 0; i < 3; i++)
        {
            // With integer arguments, Random.Range excludes the maximum, so each offset runs from
            // -nR to nR-1 around the start node's grid coordinates.
            int nRandomX = UnityEngine.Random.Range(-nR, nR) + aNode.x;
            int nRandomY = UnityEngine.Random.Range(-nR, nR) + aNode.y;

            if (Singleton<MapManager>.Instance.IsFloot(nRandomX, nRandomY))
            {
                return Singleton<MapManager>.Instance.GetNode(nRandomX, nRandomY).vPos;
            }
        }
        return vStartPos;
    }
    public static Vector3 GetRandomPosExcept(Vector3 vStartPos, int nR)
    {
        if (nR == 0)
        {
            return Singleton<MapManager>.Instance.GetRandomNode().vPos;
        }
        NodeItem aStartNode = Singleton<AStartFindPath>.Instance.getItem(vStartPos);
        if (aStartNode == null)
        {
            return vStartPos;
        }
        // Samples up to 30 random map nodes and returns the first one at least nR away from the
        // start node. The distance is measured by Vector2.Distance, so only x and y count.
        for (int i = 0; i < 30; i++)
        {
            NodeItem aNode = Singleton<MapManager>.Instance.GetRandomNode();
            if (Vector2.Distance(aStartNode.vPos, aNode.vPos) >= nR)
            {
                return aNode.vPos;
            }
        }
        return vStartPos;
    }
    /// <summary>
    /// Same sampling as the overload above, but the accepted node must lie in the ring nStartR
    /// &lt;= distance &lt;= nEndR. When nStartR is 0, any random node is returned and nEndR is
    /// ignored.
    /// </summary>
    public static Vector3 GetRandomPosExcept(Vector3 vStartPos, int nStartR, int nEndR)
    {
        if (nStartR == 0)
        {
            return Singleton<MapManager>.Instance.GetRandomNode().vPos;
        }
        NodeItem aStartNode = Singleton<AStartFindPath>.Instance.getItem(vStartPos);
        if (aStartNode == null)
        {
            return vStartPos;
        }
        for (int i = 0; i < 30; i++)
        {
            NodeItem aNode = Singleton<MapManager>.Instance.GetRandomNode();
            float fDis = Vector2.Distance(aStartNode.vPos, aNode.vPos);
            if (fDis >= nStartR && fDis <= nEndR)
            {
                return aNode.vPos;
            }
        }
        return vStartPos;
    }

    /// <summary>
    /// Despite the name, this returns the offset vector from 'from' to 'to' in x and y, not an
    /// angle. Pass it to GetAngleByDir to get degrees.
    /// </summary>
    public static Vector2 GetAngleByTwoPos(Vector3 from, Vector3 to)
    {
        return to - from;
    }

    /// <summary>
    /// Draws an integer in [0, sum) and walks the cumulative weights to find its bucket. With
    /// weights [2,3,5] the sum is 10: draws 0-1 pick index 0, 2-4 pick index 1, and 5-9 pick index
    /// 2. An empty or all-zero list returns 0.
    /// </summary>
    public static int RandomFun(List<int> ltWeight)
    {
        int nIndexId = 0;
        int nSumWeight = 0;
        foreach (int item in ltWeight)
        {
            nSumWeight += item;
        }
        int nRandom = UnityEngine.Random.Range(0, nSumWeight);
        int nCur = 0;
        for (int i = 0; i < ltWeight.Count; i++)
        {
            nCur += ltWeight[i];
            if (nRandom < nCur)
            {
                nIndexId = i;
                break;
            }
        }
        return nIndexId;
    }
    /// <summary>
    /// Copies the list before changing it, so the caller's weights stay untouched. While the
    /// E_PetRandom event is active, the weight at index 5 is doubled. The list must therefore hold
    /// at least six entries. In GetRandomReaward, index 5 is the pet branch.
    /// </summary>
    public static int RandomSkillAndPetFun(List<float> ltWeight)
    {
        //E_PetRandom
        if (Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_PetRandom))
        {
            List<float> ltNewWight = new List<float>(ltWeight);
            ltNewWight[5] *= 2;
            return RandomFun(ltNewWight);
        }
        else
        {
            return RandomFun(ltWeight);
        }
    }
    public static int RandomFun(List<float> ltWeight)
    {
        int nIndexId = 0;
        float fSumWeight = 0;
        foreach (float item in ltWeight)
        {
            fSumWeight += item;
        }
        // Same cumulative walk as the integer version, but it draws a float between 0 and the
        // float sum.
        float fRandom = UnityEngine.Random.Range(0, fSumWeight);
        float fCur = 0;
        for (int i = 0; i < ltWeight.Count; i++)
        {
            fCur += ltWeight[i];
            if (fRandom < fCur)
            {
                nIndexId = i;
                break;
            }
        }
        return nIndexId;
    }

    public static string GetSkillShortDescribe(SkillData aSkillData, int nLv)
    {
        return GetSkillDescribe(aSkillData, nLv);
    }

    /// <summary>
    /// Fills each placeholder {i} in strDescribe with the value of entry i at level nLv, printed to
    /// one decimal. For example, start 0.1, end 0.5 and nCount 4 give a step of 0.1. At level 3
    /// that is 0.1 + 2*0.1 = 0.3. With m_bPercent set it prints "30.0%". Without upgrade entries
    /// the raw text is returned.
    /// </summary>
    public static string GetSkillDescribe(SkillData aSkillData, int nLv)
    {
        if (aSkillData.arrSkillUPDescribe == null)
        {
            return aSkillData.strDescribe;
        }
        string[] arrStr = new string[aSkillData.arrSkillUPDescribe.Length];
        for (int i = 0; i < aSkillData.arrSkillUPDescribe.Length; i++)
        {
            SkillUPDescribe aUpDescribe = aSkillData.arrSkillUPDescribe[i];
            // Writes the computed step back into the entry's fStep before using it.
            aUpDescribe.fStep = GetUpStep(aUpDescribe.fStartValue, aUpDescribe.fEndValue, aUpDescribe.nCount);
            float fCurValue = GetCurUpData(nLv - 1, aUpDescribe.fStartValue, aUpDescribe.fStep);
            if (aUpDescribe.m_bPercent)
            {
                fCurValue *= 100;
                arrStr[i] = fCurValue.ToString("0.0") + "%";
            }
            else
            {
                arrStr[i] = fCurValue.ToString("0.0");
            }
        }
        // The string[] binds to the params object[] of string.Format, so element i fills
        // placeholder {i}.
        return string.Format(aSkillData.strDescribe, arrStr);
    }

    /// <summary>
    /// Gives the per-level increment over nCount upgrades. This is float division, so an nCount of
    /// 0 yields infinity or NaN instead of throwing.
    /// </summary>
    public static float GetUpStep(float fStart, float fEnd, int nCount)
    {
        return (fEnd - fStart) / nCount;
    }

    /// <summary>
    /// n is the number of steps already taken. Callers pass level-1, so level 1 returns fStart.
    /// </summary>
    public static float GetCurUpData(int n, float fStart, float fStep)
    {
        return n * fStep + fStart;
    }

    /// <summary>
    /// Builds layer-scaled weights. Entries below PetWeightIndexStart go to NewltSkill, and the
    /// rest go to NewltPet, with the pet index shifted down by PetWeightIndexStart. Results are
    /// appended, so the output lists are not cleared first. The layer is capped at nMaxLayer. A
    /// step list of the wrong length leaves both outputs unchanged.
    /// </summary>
    public static void GetCurRandomData(int nLayer, int nMaxLayer, List<float> ltSkill, List<float> ltPet, List<float> ltStep, ref List<float> NewltSkill, ref List<float> NewltPet)
    {
        if (ltStep.Count != PublicConst.AllWeightIndex)
        {
            return;
        }
        if (nLayer >= nMaxLayer)
        {
            nLayer = nMaxLayer;
        }
        for (int i = 0; i < PublicConst.PetWeightIndexStart; i++)
        {
            NewltSkill.Add(GetCurUpData(nLayer, ltSkill[i], ltStep[i]));
        }
        for (int i = PublicConst.PetWeightIndexStart; i < PublicConst.AllWeightIndex; i++)
        {
            NewltPet.Add(GetCurUpData(nLayer, ltPet[i - PublicConst.PetWeightIndexStart], ltStep[i]));
        }
    }

    /// <summary>
    /// Works like GetSkillDescribe, but each value is followed by the per-level change in an orange
    /// rich-text tag. The sign comes from the step and is printed explicitly. The magnitude has
    /// four decimals. For example, step -0.02 as a percentage gives "(-2.0000%)". The current value
    /// uses default float formatting, not "0.0".
    /// </summary>
    public static string GetSkillUpDataDescribe(SkillData aSkillData, int nLv)
    {
        if (aSkillData.arrSkillUPDescribe == null)
        {
            return aSkillData.strDescribe;
        }
        string[] arrStr = new string[aSkillData.arrSkillUPDescribe.Length];
        for (int i = 0; i < aSkillData.arrSkillUPDescribe.Length; i++)
        {
            SkillUPDescribe aUpDescribe = aSkillData.arrSkillUPDescribe[i];
            aUpDescribe.fStep = GetUpStep(aUpDescribe.fStartValue, aUpDescribe.fEndValue, aUpDescribe.nCount);
            float fCurValue = GetCurUpData(nLv - 1, aUpDescribe.fStartValue, aUpDescribe.fStep);
            string strFlag = "+";
            if (aUpDescribe.fStep < 0)
            {
                strFlag = "-";
            }
            float fTmpStep = Mathf.Abs(aUpDescribe.fStep);
            if (aUpDescribe.m_bPercent)
            {
                fCurValue *= 100;
                fTmpStep *= 100;
                string strStep = fTmpStep.ToString("0.0000");
                arrStr[i] = fCurValue.ToString() + "%" + "(<color=#ff5502>" + strFlag + strStep + "%</color>)";
            }
            else
            {
                string strStep = fTmpStep.ToString("0.0000");
                arrStr[i] = fCurValue.ToString() + "(<color=#ff5502>" + strFlag + strStep + "</color>)";
            }
        }
        return string.Format(aSkillData.strDescribe, arrStr);
    }

    /// <summary>
    /// Returns a color-tagged rich-text label for each of the four quality levels. Any other value
    /// gives an empty string.
    /// </summary>
    public static string GetQuality(T_Quality eType)
    {
        string str = "";
        switch (eType)
        {
            case T_Quality.E_Lev1:
                str = "<color=#1e851d>普通</color>";
                break;
            case T_Quality.E_Lev2:
                str = "<color=#23529c>稀有</color>";
                break;
            case T_Quality.E_Lev3:
                str = "<color=#5f2199>史诗</color>";
                break;
            case T_Quality.E_Lev4:
                str = "<color=#9f6f13>传说</color>";
                break;
        }
        return str;
    }
    /// <summary>
    /// By default the atlas path ends with nType, so nType 2 gives ".../ChengJiu:baoxianglv2". Only
    /// the literal text "null", not a null reference, selects that default instead of
    /// strBaoXiangIcon.
    /// </summary>
    public static Sprite GetChengjiuBaoXiangSpriteQuality(int nType, string strBaoXiangIcon)
    {
        string picturePath = "Prefer/UI/Atlas/ChengJiu:baoxianglv" + nType;
        if (strBaoXiangIcon != "null")
        {
            picturePath = strBaoXiangIcon;
        }
        return Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(picturePath);
    }
    /// <summary>
    /// Wraps strDes in the StringData template for the quality. A quality outside the four levels
    /// returns an empty string.
    /// </summary>
    public static string GetQualityString(T_Quality eType, string strDes)
    {
        string str = "";
        switch (eType)
        {
            case T_Quality.E_Lev1:
                str = string.Format(StringData.daoju_0, strDes);
                break;
            case T_Quality.E_Lev2:
                str = string.Format(StringData.daoju_1, strDes);
                break;
            case T_Quality.E_Lev3:
                str = string.Format(StringData.daoju_2, strDes);
                break;
            case T_Quality.E_Lev4:
                str = string.Format(StringData.daoju_3, strDes);
                break;
        }
        return str;
    }


    /// <summary>
    /// Always formats as a percentage, as "name：value%(+step%)". For example, start 0.05, end 0.15
    /// and nCount 5 give a step of 0.02. Level 3 is then 0.09, shown as 9% and +2%. A "+" is added
    /// only for a non-negative step, because negative numbers already print their minus sign.
    /// </summary>
    public static string GetSkillCharacterAttribute(SkillUPCharacterAttributeData aSkillUPDescribe, int nLv)
    {
        string str = GetCharacterAttribute(aSkillUPDescribe.m_eCharacterAttribute) + "：";
        aSkillUPDescribe.fStep = GetUpStep(aSkillUPDescribe.fStartValue, aSkillUPDescribe.fEndValue, aSkillUPDescribe.nCount);
        float fCurValue = GetCurUpData(nLv - 1, aSkillUPDescribe.fStartValue, aSkillUPDescribe.fStep);
        fCurValue *= 100;
        float fTmpStep = (aSkillUPDescribe.fStep * 100);
        str = str + fCurValue + "%" + "(<color=#ff5502>" + (fTmpStep >= 0 ? "+" : "") + fTmpStep + "%</color>)";
        return str;
    }

    /// <summary>
    /// Returns the display label for an attribute. Attributes not listed in the switch get an empty
    /// string.
    /// </summary>
    public static string GetCharacterAttribute(T_BaseCharacterAttribute eType)
    {
        string str = "";
        switch (eType)
        {
            case T_BaseCharacterAttribute.E_MoveSpeed:
                str = "移速";
                break;
            case T_BaseCharacterAttribute.E_AttackSpeed:
                str = "攻速";
                break;
            case T_BaseCharacterAttribute.E_Attack:
                str = "攻击";
                break;
            case T_BaseCharacterAttribute.E_HP:
                str = "血量";
                break;
            case T_BaseCharacterAttribute.E_MaxHP:
                str = "最大血量";
                break;
            case T_BaseCharacterAttribute.E_PhysicsDefense:
                str = "护甲";
                break;
            case T_BaseCharacterAttribute.E_MP:
                str = "能量";
                break;
            case T_BaseCharacterAttribute.E_MaxMP:
                str = "最大能量";
                break;
            case T_BaseCharacterAttribute.E_SuckBlood:
                str = "吸血";
                break;//产生伤害吸取自身生命
            case T_BaseCharacterAttribute.E_ExterDamage:
                str = "额外伤害";
                break;
            case T_BaseCharacterAttribute.E_RevertHP:
                str = "回血速度";
                break; //每击中一次回复自身生生命
            case T_BaseCharacterAttribute.E_RevertMP:
                str = "回魔速度";
                break;
            case T_BaseCharacterAttribute.E_Crit:
                str = "暴击";
                break;
            case T_BaseCharacterAttribute.E_CritValue:
                str = "爆伤";
                break;
            case T_BaseCharacterAttribute.E_CutHurtValue:
                str = "减伤";
                break;
            case T_BaseCharacterAttribute.E_Dodge:
                str = "闪避";
                break;
            case T_BaseCharacterAttribute.E_Baotou:
                str = "爆头";
                break;
            case T_BaseCharacterAttribute.E_Miaosha:
                str = "秒杀";
                break;
            case T_BaseCharacterAttribute.E_MingZhong:
                str = "命中";
                break;
        }
        return str;
    }

    /// <summary>
    /// Level 1 gives fStart, and level nCount+1 gives fEnd. For example, start 10, end 20 and
    /// nCount 5 give a step of 2: level 1 is 10 and level 6 is 20. This matches the maximum level
    /// that GetSkillFullLv reports.
    /// </summary>
    public static float GetCurLevelValue(float fStart, float fEnd, int nCount, int nLevel)
    {
        float step = GetUpStep(fStart, fEnd, nCount);
        return GetCurUpData(nLevel - 1, fStart, step);
    }

    public static Vector3 GetPosByAngle(float fAngle, float fR)
    {
        // Adding 720 before the modulo turns angles from -720 upward into the range [0,360). For
        // example, -90 becomes 630 % 360 = 270, which points along (0,-1,0).
        fAngle = (fAngle + 720) % 360;
        float fSin = Mathf.Sin(fAngle * Mathf.Deg2Rad);
        float fCos = Mathf.Cos(fAngle * Mathf.Deg2Rad);
        Vector3 v3Dir = new Vector3(fCos, fSin, 0);
        v3Dir.Normalize();
        return v3Dir * fR;
    }

    /// <summary>
    /// The base gold is nLayer*nScale, scaled by a random factor between -fRandom and +fRandom,
    /// then rounded up. For example, layer 5, scale 2 and a drawn factor of -0.15 give 10 - 1.5 =
    /// 8.5, which becomes 9.
    /// </summary>
    public static int GetRandomGold(int nLayer, float nScale, float fRandom)
    {
        float fBaseGold = nLayer * nScale;
        float fRandomS = UnityEngine.Random.Range(-fRandom, fRandom);
        return (int)Math.Ceiling(fBaseGold + fBaseGold * fRandomS);
    }

    /// <summary>
    /// Starts at index 1, so the first PlayerSkill entry is never included. It collects the SNs for
    /// which HasSkillUnLock is false.
    /// </summary>
    public static List<int> GetUnLockSkill()
    {
        List<int> ltUnLockSkill = new List<int>();
        for (int i = 1; i < Singleton<AllSkillData>.Instance.PlayerSkill.Count; i++)
        {
            if (!Singleton<GameData>.Instance.HasSkillUnLock(Singleton<AllSkillData>.Instance.PlayerSkill[i].nSN))
            {
                ltUnLockSkill.Add(Singleton<AllSkillData>.Instance.PlayerSkill[i].nSN);
            }
        }
        return ltUnLockSkill;
    }

    /// <summary>
    /// Builds nNum reward rolls. Each pass of the loop adds exactly one entry to ltResultType, so
    /// the loop stops after nNum passes, capped at 1000. ltResult can be shorter, because
    /// PublicConst.JinbiKaSN is added at most once however many rolls map to it. nGold accumulates
    /// gold from rolls that were converted.
    /// </summary>
    public static List<int> GetRandomReaward(int nNum, List<float> ltSkillWeight ,List<float> ltPetWeight, ref int nGold)
    {
        int nTeXiaoPetIndex = 4;
        int nBaoXiangPetIndex = 5;
        int nTeXiaoSkillIndex = 6;
        int nLoopNum = 1000;
        List<int> ltResult = new List<int>();
        //0为碎片,1为金币
        List<int> ltResultType = new List<int>();
        while (nLoopNum > 0)
        {
            nLoopNum--;
            if (ltResultType.Count >= nNum)
            {
                break;
            }
            int nRandomIndex = RandomSkillAndPetFun(ltSkillWeight);
            if (nRandomIndex == nTeXiaoPetIndex)     //宠物碎片
            {
                ltResultType.Add(0);
                // The branch at index 4 records 0 as its result.
                ltResult.Add(0);         
            }
            else if (nRandomIndex == nBaoXiangPetIndex)      //宠物
            {
                // GetRandomPet returns 0 when that pet quality already has all its pieces. In that
                // case its gold value has already been added to nGold.
                int nSn  = GetRandomPet( ltPetWeight, ref nGold);
                if (nSn ==0)
                {
                    ltResultType.Add(0);
                    if (!ltResult.Contains(PublicConst.JinbiKaSN))
                    {
                        ltResult.Add(PublicConst.JinbiKaSN);
                    }
                }
                else
                {
                    ltResultType.Add(0);
                    ltResult.Add(nSn);
                }

            }
            else if (nRandomIndex == nTeXiaoSkillIndex)       //万能技能
            {
                ltResultType.Add(0);
                if (!ltResult.Contains(PublicConst.JinbiKaSN))
                {
                    ltResult.Add(PublicConst.JinbiKaSN);
                }
            }
            else                                           //技能
            {
                // The rolled index is the skill quality. If no unlocked skill that is not yet full
                // exists at that quality, the search steps down one quality at a time to 0.
                int nTmpSkillQuality = nRandomIndex;            //实际的等级
                List<int> ltSkillRandom;
                do
                {
                    ltSkillRandom = Singleton<GameData>.Instance.GetUnLockAndNotFullCardNumSkillByQuality(nRandomIndex);
                    if (ltSkillRandom.Count != 0)
                    {
                        break;
                    }
                    nRandomIndex--;
                }
                while (nRandomIndex >= 0);
                if (ltSkillRandom.Count == 0)
                {
                    //实际此时完全随机
                    ltResultType.Add(0);
                    // When no quality has a candidate, the price of the originally rolled quality
                    // is converted to gold with integer division by ChangeToGoldScale.
                    nGold += Singleton<AllSkillData>.Instance.m_aConfigData.ltSkillPrice[nTmpSkillQuality] / Singleton<AllSkillData>.Instance.m_aConfigData.ChangeToGoldScale;
                    //一个随机技能
                    if (!ltResult.Contains(PublicConst.JinbiKaSN))
                    {
                        ltResult.Add(PublicConst.JinbiKaSN);
                    }
                    continue;
                }
                ltResultType.Add(0);
                int nIndex = UnityEngine.Random.Range(0, ltSkillRandom.Count);
                ltResult.Add(ltSkillRandom[nIndex]);
            }
        }
        return ltResult;
    }

    /// <summary>
    /// Rolls a pet quality by weight. If the owned piece count for that quality is below the
    /// configured total, it returns that quality's debris SN. Otherwise it adds
    /// price/ChangeToGoldScale to nGold and returns 0. For example, a price of 250 with scale 100
    /// adds 2 gold. An index above 3 also returns 0, but without adding gold.
    /// </summary>
    public static int GetRandomPet(List<float> ltPetWeight, ref int nGold)
    {
        int nIndexId = RandomFun(ltPetWeight);
        int nDebrisCount = GetAllPetDebrisCountByType(nIndexId);
        int nNeedCount = Singleton<AllSkillData>.Instance.m_aConfigData.ltAllPetSuiPianNum[nIndexId];
        if (nDebrisCount < nNeedCount)      //碎片
        {
            int nRet = 0;
            switch (nIndexId)
            {
                case 0:           //白
                    nRet = PublicConst.PetDebris0SN;
                    break;
                case 1:           //绿
                    nRet = PublicConst.PetDebris1SN;
                    break;
                case 2:           //蓝
                    nRet = PublicConst.PetDebris2SN;
                    break;
                case 3:           //紫
                    nRet = PublicConst.PetDebris3SN;
                    break;
            }
            return nRet;
        }
        nGold += Singleton<AllSkillData>.Instance.m_aConfigData.ltPetPrice[nIndexId] / Singleton<AllSkillData>.Instance.m_aConfigData.ChangeToGoldScale;
        return 0;
    }

    public static string GetPetSuiPianPath(int nSN)
    {
        return PublicConst.PetSuiPianPath + nSN;
    }

    /// <summary>
    /// Maps each of the four debris SNs to its name string. Any other SN gives an empty string.
    /// </summary>
    public static string GetPetSuiPianName(int nSN)
    {
        string strPath = "";
        switch (nSN)
        {
            case PublicConst.PetDebris0SN:
                strPath = StringData.petsuipian_7;
                break;
            case PublicConst.PetDebris1SN:
                strPath = StringData.petsuipian_8;
                break;
            case PublicConst.PetDebris2SN:
                strPath = StringData.petsuipian_9;
                break;
            case PublicConst.PetDebris3SN:
                strPath = StringData.petsuipian_10;
                break;
        }
        return strPath;
    }

    /// <summary>
    /// Maps a debris SN to its quality index 0 to 3. An unknown SN also returns 0, which cannot be
    /// told apart from the first quality.
    /// </summary>
    public static int GetPetSuiPianQua(int nSN)
    {
        int nRet = 0;
        switch (nSN)
        {
            case PublicConst.PetDebris0SN:
                nRet = 0;
                break;
            case PublicConst.PetDebris1SN:
                nRet = 1;
                break;
            case PublicConst.PetDebris2SN:
                nRet = 2;
                break;
            case PublicConst.PetDebris3SN:
                nRet = 3;
                break;
        }
        return nRet;
    }

    /// <summary>
    /// Makes up to 100 random picks among pets of the given quality and returns the first that the
    /// player does not own. It returns 0 if the quality has no pets, or if every pick hit an owned
    /// pet.
    /// </summary>
    public static int GetRandomPetByQua(int nQua)
    {
        int nLoopNum = 100;
        while (nLoopNum > 0)
        {
            nLoopNum--;
            List<PetData> ltPetData = Singleton<AllSkillData>.Instance.GetRandomPetDataByQua((T_Quality)nQua);
            if (ltPetData.Count == 0)
            {
                return 0;
            }
            int nRandomIndex = UnityEngine.Random.Range(0, ltPetData.Count);
            if (!Singleton<GameData>.Instance.HavePet(ltPetData[nRandomIndex].nSN))
            {
                return ltPetData[nRandomIndex].nSN;
            }
        }
        return 0;
    }

    /// <summary>
    /// Removes carriage returns in place, in the caller's array. A null array is ignored.
    /// </summary>
    public static void RemoveR(string[] arrStr)
    {
        if (arrStr != null)
        {
            for (int i = 0; i < arrStr.Length; i++)
            {
                if (arrStr[i].Contains("\r"))
                {
                    arrStr[i] = arrStr[i].Replace("\r", "");
                }
            }
        }
    }

    /// <summary>
    /// The input array is modified too, by RemoveR. For example, {"a\r", "\r", "b"} returns
    /// {"a","b"} and leaves the input as {"a","","b"}. A null input returns an empty array.
    /// </summary>
    public static string[] RemoveRAndEmpty(string[] arrStr)
    {
        List<string> ltStrs = new List<string>();
        RemoveR(arrStr);
        if (arrStr != null)
        {
            for (int i = 0; i < arrStr.Length; i++)
            {
                if (!string.IsNullOrEmpty(arrStr[i]))
                {
                    ltStrs.Add(arrStr[i]);
                }
            }
        }
        return ltStrs.ToArray();
    }

    /// <summary>
    /// Creates a new ScriptableObject on every call for a basic single-target physical attack with
    /// SN 1 and no cooldown. The bullet prefab path comes from the ControlBase when it is set, and
    /// from the default path otherwise.
    /// </summary>
    public static SkillData GetAutoSkill(ControlBase aControlBase)
    {
        SkillData aData = ScriptableObject.CreateInstance("SkillData") as SkillData;
        aData.nSN = 1;
        aData.nBulletNum = 1;
        aData.m_fCD = 0;
        aData.m_eMoveType = T_MoveType.E_Move;
        aData.m_eUseType = T_UseType.E_Immediately;
        aData.m_eSkillContinueType = T_SkillContinueType.E_Immediately;
        aData.m_eAttackType = T_AttackType.E_Physics;
        aData.m_eAttackTargetType = T_TargetType.E_Other;
        aData.m_eAttackTargetNumType = T_AttackTargetNumType.E_One;
        aData.m_eDependCharacterAttribute = T_BaseCharacterAttribute.E_Attack;
        aData.m_bDependBaseAttribute = false;
        aData.m_fAttackHurtMaxValue = 1;
        aData.ObjPath = "Prefer/Skill/Bullet";
        if (!string.IsNullOrEmpty(aControlBase.strAutoSkillBulletPath))
        {
            aData.ObjPath = aControlBase.strAutoSkillBulletPath;
        }
        aData.SkillIconPath = "";
        aData.m_strSkillName = "普通攻击";
        return aData;
    }
    /// <summary>
    /// Draws random SNs until three distinct non-null skills have been collected. Draws that are
    /// null or duplicates simply draw again, so the SN list must yield at least three distinct
    /// skills.
    /// </summary>
    public static List<SkillData> GetTaFangEnemySkill()
    {
        List<SkillData> ltSkillData = new List<SkillData>();
        while (true)
        {
            if (ltSkillData.Count >= 3)
            {
                break;
            }
            int nIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.arrTaFangEnemySkillSN.Count);
            int nSn = Singleton<AllSkillData>.Instance.arrTaFangEnemySkillSN[nIndex];
            SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSn);
            if (null == aSkillData)
            {
                continue;
            }
            if (!ltSkillData.Contains(aSkillData))
            {
                ltSkillData.Add(aSkillData);
            }
        }
        return ltSkillData;
    }
    /// <summary>
    /// The result always starts with the basic attack from GetAutoSkill, followed by five distinct
    /// random skills.
    /// </summary>
    public static List<SkillData> GetDaluandouEnemySkill(ControlBase aControlBase)
    {
        List<SkillData> ltSkillData = new List<SkillData>();

         ltSkillData.Add(GetAutoSkill(aControlBase));

        List<SkillData> ltTmpSkillData = new List<SkillData>();
        while (true)
        {
            if (ltTmpSkillData.Count >= 5)
            {
                break;
            }
            int nIndex = UnityEngine.Random.Range(0, Singleton<AllSkillData>.Instance.arrDaluandouSkillSN.Count);
            int nSn = Singleton<AllSkillData>.Instance.arrDaluandouSkillSN[nIndex];
            SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSn);
            if (null == aSkillData)
            {
                continue;
            }
            if (!ltTmpSkillData.Contains(aSkillData))
            {
                ltTmpSkillData.Add(aSkillData);
            }
        }
        // Orders skills by type: E_Kongzhi first, then E_Attack, then all others. For example,
        // [other, Attack, Kongzhi] becomes [Kongzhi, Attack, other]. List.Sort is not stable, so
        // skills of the same type can come out in any order.
        ltTmpSkillData.Sort(delegate (SkillData a, SkillData b) {

            if (a.m_eSkillType != b.m_eSkillType)
            {
                if (a.m_eSkillType == T_SkillType.E_Kongzhi)
                {
                    return -1;
                }
                if (b.m_eSkillType  == T_SkillType.E_Kongzhi)
                {
                    return 1;
                }
                if (a.m_eSkillType == T_SkillType.E_Attack)
                {
                    if (b.m_eSkillType == T_SkillType.E_Attack)
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (b.m_eSkillType == T_SkillType.E_Attack)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }           
            else
            {
                return 0;
            }
        });
        ltSkillData.AddRange(ltTmpSkillData);

        return ltSkillData;
    }

    /// <summary>
    /// Coroutine that sends a HEAD request, reads the HTTP Date header and logs it shifted from GMT
    /// by +8 hours. It returns no value to the caller.
    /// </summary>
    public static IEnumerator GetBeijingTime()
    {
        string strUrl = "https://www.baidu.com";
        using (UnityWebRequest webRequest = UnityWebRequest.Head(strUrl))
        {
            yield return webRequest.SendWebRequest();
            if (webRequest.isHttpError || webRequest.isNetworkError)
            {
                Debug.LogError(webRequest.error + "\n" + webRequest.downloadHandler?.text);
                yield break;
            }

            string strDateTime = webRequest.GetResponseHeader("date");
            webRequest.Dispose();
            DateTime GmtTime;
            GMTStrParse(strDateTime, out GmtTime);

            DateTime dateTime = GmtTime.AddHours(8);
            Debug.Log("1111111111111 "+dateTime.ToString());
        }
    }
    /// <summary>
    /// Blocking version that waits up to 3000 ms. Redirects are disabled, so the Date header comes
    /// from the first response. Any exception falls back to the local clock, with bNetTime left
    /// false. bNetTime becomes true only when the header parsed.
    /// </summary>
    public static DateTime GetBeijingTime(out bool bNetTime)
    {
        bNetTime = false;
        string strUrl = "https://www.baidu.com";
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(strUrl);
        webRequest.Method = "HEAD";
        webRequest.AllowAutoRedirect = false;
        webRequest.Timeout = 3000;
        try
        {
            HttpWebResponse response = (HttpWebResponse)webRequest.GetResponse();
            string strDateTime = response.GetResponseHeader("date");
            response.Close();
            DateTime GmtTime;
            // A failed parse returns the local time, as a failed request does.
            if (!GMTStrParse(strDateTime, out GmtTime))
                return DateTime.Now;
            bNetTime = true;
            DateTime dateTime = GmtTime.AddHours(8);
            Debug.Log("2222222222222222 " + dateTime.ToString());
            return dateTime;
        }
        catch (Exception)
        {
            return DateTime.Now;
        }      
    }

    /// <summary>
    /// The "r" format is the RFC 1123 pattern used by HTTP Date headers, such as "Sun, 06 Nov 1994
    /// 08:49:37 GMT". The en-US culture supplies the English day and month names. A null or
    /// malformed string returns false.
    /// </summary>
    public static bool GMTStrParse(string gmtStr, out DateTime gmtTime)
    {
        CultureInfo cInfo = new CultureInfo("en-US");
        return DateTime.TryParseExact(gmtStr, "r", cInfo, DateTimeStyles.None, out gmtTime);
    }

    /// <summary>
    /// Starts at index 1, skipping the first PlayerSkill entry, as GetUnLockSkill does. It collects
    /// the SNs of skills not yet at full card count.
    /// </summary>
    public static List<int> GetNotFullSkill()
    {
        List<int> ltNotFullSkill = new List<int>();
        for (int i = 1; i < Singleton<AllSkillData>.Instance.PlayerSkill.Count; i++)
        {
            SkillData aTmpSkillData = Singleton<AllSkillData>.Instance.PlayerSkill[i];
            if (!Singleton<GameData>.Instance.SkillIsFullCard(aTmpSkillData.nSN))
            {
                ltNotFullSkill.Add(aTmpSkillData.nSN);
            }
        }
        return ltNotFullSkill;
    }

    /// <summary>
    /// Checks qualities 0 to 3. It returns the debris SN of each quality whose owned piece count is
    /// below the configured total.
    /// </summary>
    public static List<int> GetNotPet()
    {
        List<int> ltNotPet = new List<int>();
        for (int i = 0; i < 4; i++)
        {
            //先判断碎片是否满
            int nDebrisCount = GetAllPetDebrisCountByType(i);
            int nNeedCount = Singleton<AllSkillData>.Instance.m_aConfigData.ltAllPetSuiPianNum[i];
            if (nDebrisCount < nNeedCount)
            {
                switch (i)
                {
                    case 0:
                        ltNotPet.Add(PublicConst.PetDebris0SN);
                        break;
                    case 1:
                        ltNotPet.Add(PublicConst.PetDebris1SN);
                        break;
                    case 2:
                        ltNotPet.Add(PublicConst.PetDebris2SN);
                        break;
                    case 3:
                        ltNotPet.Add(PublicConst.PetDebris3SN);
                        break;
                }
            }
        }
        return ltNotPet;
    }

    /// <summary>
    /// Rebuilds the ten shop slots only when the day of the month differs from the stored shop day.
    /// The first slot is always SN 1. Each draw picks from a pool: skills that are not full, pet
    /// qualities that are not complete, and one hero slot while hero debris is incomplete. For
    /// example, 3 skills, 2 pets and the hero give a total of 6. Draws 0-2 pick a skill, 3-4 pick a
    /// pet after subtracting 3, and 5 picks the hero. The same item can fill more than one slot.
    /// </summary>
    public static void RefershShopData(DateTime aTime)
    {
        if (aTime.Day != Singleton<GameData>.Instance.GetShopTime())
        {
            Singleton<GameData>.Instance.ShopNew = true;
            List<int> ltNotFullSkill = GetNotFullSkill();
            List<int> ltNotPet = GetNotPet();
            int nSkillNum = ltNotFullSkill.Count;
            int nPetNum = ltNotPet.Count;
            int nTotal = nSkillNum + nPetNum;
            if (!IsHeroDebrisFull())
            {
                nTotal += 1;
            }
            List<ShopCardSaveData> ltShopData = new List<ShopCardSaveData>();
            ShopCardSaveData aTmpData = new ShopCardSaveData ();
            aTmpData.nSN = 1;
            aTmpData.bGet = false;
            ltShopData.Add(aTmpData);
            for (int i = 0; i < 1000; i++)
            {
                int nRandomIndex = UnityEngine.Random.Range(0, nTotal);
                if(nRandomIndex < nSkillNum)        //技能
                {
                    if (ltNotFullSkill.Count > 0)
                    {
                        // A skill drawn for the second slot comes from the unlocked skills that
                        // are not full. If there are none, that slot gets SN 1. Only later skill
                        // slots take from ltNotFullSkill and set bSkill.
                        if (ltShopData.Count == 1)
                        {
                            List<int> ltList = Singleton<GameData>.Instance.GetUnLockAndNotFullCardNumSkill();
                            if (ltList.Count == 0)
                            {
                                ShopCardSaveData aSaveData = new ShopCardSaveData();
                                aSaveData.nSN = 1;
                                aSaveData.bGet = false;
                                ltShopData.Add(aSaveData);
                            }
                            else
                            {
                                nRandomIndex = UnityEngine.Random.Range(0, ltList.Count);
                                ShopCardSaveData aSaveData = new ShopCardSaveData();
                                aSaveData.nSN = ltList[nRandomIndex];
                                aSaveData.bGet = false;
                                ltShopData.Add(aSaveData);
                            }
                        }
                        else
                        {
                            ShopCardSaveData aSaveData = new ShopCardSaveData();
                            aSaveData.nSN = ltNotFullSkill[nRandomIndex];
                            aSaveData.bSkill = true;
                            aSaveData.bGet = false;
                            ltShopData.Add(aSaveData);
                        }
                    }
                }
                else if (nRandomIndex <nSkillNum + nPetNum)      //宠物
                {
                    nRandomIndex -= nSkillNum;
                    if (ltNotPet.Count > nRandomIndex)
                    {
                        ShopCardSaveData aSaveData = new ShopCardSaveData();
                        aSaveData.nSN = ltNotPet[nRandomIndex];
                        aSaveData.bGet = false;
                        ltShopData.Add(aSaveData);
                    }
                }
                else if (nTotal > 0)                 //英雄
                {
                    ShopCardSaveData aSaveData = new ShopCardSaveData();
                    aSaveData.nSN = PublicConst.HeroDebrisSN;
                    aSaveData.bGet = false;
                    ltShopData.Add(aSaveData);
                }
                if (ltShopData.Count >= 10)
                {
                    break;
                }
            }
            //无技能可放的情况，去补充
            while (ltShopData.Count < 10)
            {
                if (ltShopData.Count == 1)
                {
                    ShopCardSaveData aSaveData = new ShopCardSaveData();
                    aSaveData.nSN = 1;
                    aSaveData.bGet = false;
                    ltShopData.Add(aSaveData);
                }
                else
                {
                    ShopCardSaveData aSaveData = new ShopCardSaveData();
                    aSaveData.nSN = 0;
                    aSaveData.bGet = false;
                    ltShopData.Add(aSaveData);
                }
            }
            Singleton<GameData>.Instance.InitShopSaveData(ltShopData, aTime);
        }
    }

    /// <summary>
    /// Returns true for any negative value and for values within 0.001 of zero. For example, -5 and
    /// 0.0005 return true, and 0.002 returns false.
    /// </summary>
    public static bool FloatLessZore(float fa)
    {
        if (fa < 0)
        {
            return true;
        }
        else
        {
            return Math.Abs(fa) < 0.001;
        }
    }



    /// <summary>
    /// The selection is full only with at least five entries and no entry equal to 0.
    /// </summary>
    public static bool CheckSelectPlayerSkillFull()
    {
        if (Singleton<GameData>.Instance.GetCurSelectSkill().Count < 5)
        {
            return false;
        }
        else
        {
            foreach (int item in Singleton<GameData>.Instance.GetCurSelectSkill())
            {
                if (item == 0)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Types 1, 2 and 6 share the Item1 prefab. Types 3, 4 and any type not listed, such as 5,
    /// return an empty path.
    /// </summary>
    public static string GetItemObjByItemType(int nType)
    {
        string strPath = "";
        switch (nType)
        {
            case 0:
                strPath = "Prefer/Item/Item0";
                break;
            case 1:
                strPath = "Prefer/Item/Item1";
                break;
            case 2:
                strPath = "Prefer/Item/Item1";
                break;
            case 3:
                strPath = "";
                break;
            case 4:
                strPath = "";
                break;
            case 6:
                strPath = "Prefer/Item/Item1";
                break;
        }
        return strPath;
    }

    /// <summary>
    /// The maximum level is the first upgrade entry's nCount plus 1, so nCount 4 means level 5. An
    /// unknown SN or a skill with no upgrade entries gives 1.
    /// </summary>
    public static int GetSkillFullLv(int nSN)
    {
        SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSN);
        int nLevel = 1;
        if (null == aSkillData)
        {
            return nLevel;
        }
        if ((aSkillData.arrSkillUPDescribe != null) && (aSkillData.arrSkillUPDescribe.Length > 0))
        {
            nLevel = aSkillData.arrSkillUPDescribe[0].nCount + 1;
        }
        return nLevel;
    }

    /// <summary>
    /// Returns fValue from the first entry with a matching type. It returns -1 when the list is
    /// null or has no match, so a configured value of -1 looks the same as a missing one.
    /// </summary>
    public static  float GetShangXianByType(T_BaseCharacterAttribute eType)
    {
        if (Singleton<AllSkillData>.Instance.m_aConfigData.m_ltShangXian == null)
        {
            return -1;
        }
        foreach (EnemyAttribute item in Singleton<AllSkillData>.Instance.m_aConfigData.m_ltShangXian)
        {
            if (item.m_eType == eType)
            {
                return item.fValue;
            }
        }
        return -1;
    }
    /// <summary>
    /// Same lookup and same -1 result as GetShangXianByType, but on the m_ltRefershShangXian list.
    /// </summary>
    public static float GetRefershShangXianByType(T_BaseCharacterAttribute eType)
    {
        if (Singleton<AllSkillData>.Instance.m_aConfigData.m_ltRefershShangXian == null)
        {
            return -1;
        }
        foreach (EnemyAttribute item in Singleton<AllSkillData>.Instance.m_aConfigData.m_ltRefershShangXian)
        {
            if (item.m_eType == eType)
            {
                return item.fValue;
            }
        }
        return -1;
    }

    public static List<int> GetUnLockHero()
    {
        List<int> ltUnLock = new List<int>();
        int nMaxHero = Singleton<AllSkillData>.Instance.m_aAllHeroData.Count;
        for (int i = 0; i < nMaxHero; i++)
        {
            // Int32.Parse throws if an entry's nSN text is not an integer.
            int nSN = Int32.Parse(Singleton<AllSkillData>.Instance.m_aAllHeroData[i]["nSN"].Value);
            if (!Singleton<GameData>.Instance.HaveHero(nSN))
            {
                ltUnLock.Add(nSN);
            }
        }
        return ltUnLock;
    }

    /// <summary>
    /// Each owned hero counts as a full set of PublicConst.HeroNum pieces, plus any loose pieces.
    /// For example, 2 heroes and 3 loose pieces give 2*HeroNum+3.
    /// </summary>
    public static int GetAllHeroDebrisCount()
    {
        return Singleton<GameData>.Instance.m_aSaveData.ltAllGetHero.Count * PublicConst.HeroNum
            + Singleton<GameData>.Instance.HeroDebrisNum;
    }

    public static bool IsHeroDebrisFull()
    {
        return GetAllHeroDebrisCount() >= Singleton<AllSkillData>.Instance.m_aConfigData.AllHeroSuiPianNum;
    }

    /// <summary>
    /// Returns 0 once hero debris is complete. Otherwise a single roll succeeds with probability
    /// fw, doubled while E_HeroSuiPian is active; for example, 0.3 becomes 0.6. On success it
    /// returns nHeroNum, or 0 if nHeroNum is not positive.
    /// </summary>
    public static int GetRandomHeroDebrisCount(float fw, int nHeroNum)
    {
        int nCount = 0;
        if (IsHeroDebrisFull())
        {
            return 0;
        }
        float fRan = UnityEngine.Random.Range(0f, 1f);
        if (Singleton<RandomEventManager>.Instance.HasKey(T_Globe_Event.E_HeroSuiPian))
        {
            fw *= 2;
        }
        if (fRan < fw)
        {
            for (int i = 0; i < nHeroNum; i++)
            {
                nCount++;
            }
        }
        return nCount;
    }

    public static int GetAllPetDebrisCountByType(int nType)
    {
        int nCount = 0;
        Debug.Log("GetAllPetDebrisCountByType1 " + nType);
        // A missing list is replaced with an empty one and saved. The method then returns 0
        // without adding the loose debris count.
        if (Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet == null)
        {
            Debug.Log("GetAllPetDebrisCountByType2 ltAllGetPet null ");
            Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet = new List<PetSaveData>();
            Singleton<GameData>.Instance.SavePlayerData();
            return 0;
        }
        Debug.Log("GetAllPetDebrisCountByType3 ltAllGetPet len  " + Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet.Count);
        List<int> ltNeedRemove = new List<int>();
        for (int i = 0; i < Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet.Count; i++)
        {
            int nSN = Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet[i].nSN;
            PetData aPetData = Singleton<AllSkillData>.Instance.GetPetDataBySN(nSN);
            if (aPetData == null)
            {
                // Pets whose SN has no PetData are collected here and removed after the loop, so
                // the loop's indices stay valid.
                ltNeedRemove.Add(i);
                continue;
            }
            if ((int)aPetData.m_eQuality == nType)
            {
                if (Singleton<AllSkillData>.Instance.InNotChengJiuPetDataBySN(nSN))
                {
                    nCount++;
                }
            }

        }
        // Removing from the highest index down keeps the earlier recorded indices pointing at the
        // same entries. The save runs once per removed pet.
        for (int i = ltNeedRemove.Count - 1; i >= 0; i--)
        {
            Singleton<GameData>.Instance.m_aSaveData.ltAllGetPet.RemoveAt(ltNeedRemove[i]);
            Singleton<GameData>.Instance.SavePlayerData();
        }
        // Each qualifying pet counts as a full set of pieces for its quality. Type 0 and any
        // unlisted type use PetNumLv1. For example, two qualifying type-1 pets give 2*PetNumLv2
        // plus the loose type-1 debris.
        int nPetNum = PublicConst.PetNumLv1;
        switch (nType)
        {
            case 1:
                nPetNum = PublicConst.PetNumLv2;
                break;
            case 2:
                nPetNum = PublicConst.PetNumLv3;
                break;
            case 3:
                nPetNum = PublicConst.PetNumLv4;
                break;
        }
        nCount *= nPetNum;
        nCount += Singleton<GameData>.Instance.GetPetDebrisNumByType(nType);
        return nCount;
    }

    /// <summary>
    /// Same calculation as GetSkillFullLv, but as an instance method and without the null check, so
    /// nSn must resolve to an existing skill.
    /// </summary>
    public int GetSkillFullLevel(int nSn)
    {
        SkillData aSkillData = Singleton<AllSkillData>.Instance.GetSkillDataBySN(nSn);
        int nLevel = 1;
        if ((aSkillData.arrSkillUPDescribe != null) && (aSkillData.arrSkillUPDescribe.Length > 0))
        {
            nLevel = aSkillData.arrSkillUPDescribe[0].nCount + 1;
        }
        return nLevel;
    }
}
