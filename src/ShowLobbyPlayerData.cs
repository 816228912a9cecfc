/*
 * Fills twelve stat labels for one hero from the hero table. It reads each field by name and
 * passes it to a ShowPlayerDataLable along with a label text. The third argument is 0 for each
 * integer field and 1 for each fractional one.
 */
using System.Globalization;
using UnityEngine;

public class ShowLobbyPlayerData : MonoBehaviour
{
    public ShowPlayerDataLable m_aHP;
    public ShowPlayerDataLable m_aReverHP;
    public ShowPlayerDataLable m_aAttack;
    public ShowPlayerDataLable m_aDefense;

    public ShowPlayerDataLable m_abaoji;
    public ShowPlayerDataLable m_abaoshang;
    public ShowPlayerDataLable m_ashanbi;
    public ShowPlayerDataLable m_ajianshang;


    public ShowPlayerDataLable m_agongsu;
    public ShowPlayerDataLable m_amovespeed;
    public ShowPlayerDataLable m_axixue;
    public ShowPlayerDataLable m_amingzhong;
    internal void ShowData(int nHeroSN)
    {
        // The hero table is keyed by the SN as a string.
        SimpleJSON.JSONNode aJson = Singleton<AllSkillData>.Instance.m_aAllHeroData[nHeroSN.ToString()];
        // int.Parse throws if an integer field holds a decimal or an empty value.
        int m_nMaxHp = int.Parse(aJson["m_nMaxHp"].Value);
        // Fractional fields are parsed with the invariant culture, so a dot decimal reads the same
        // whatever the device locale is.
        float m_nRevertHp = float.Parse(aJson["m_nRevertHp"].Value, CultureInfo.InvariantCulture);
        int m_nMaxAttack = int.Parse(aJson["m_nMaxAttack"].Value);
        int m_nDefense = int.Parse(aJson["m_nDefense"].Value);

        float m_nCrit = float.Parse(aJson["m_nCrit"].Value, CultureInfo.InvariantCulture);
        float m_nCritValue = float.Parse(aJson["m_nCritValue"].Value, CultureInfo.InvariantCulture);
        float m_nDoge = float.Parse(aJson["m_nDoge"].Value, CultureInfo.InvariantCulture);
        int m_nMaxMp = int.Parse(aJson["m_nMaxMp"].Value);


        float m_nAttackSpeed = float.Parse(aJson["m_nAttackSpeed"].Value, CultureInfo.InvariantCulture);
        int m_nMoveSpeed = int.Parse(aJson["m_nMoveSpeed"].Value);
        float m_nBlood = float.Parse(aJson["m_nBlood"].Value, CultureInfo.InvariantCulture);
        float m_nRevertMp = float.Parse(aJson["m_nRevertMp"].Value, CultureInfo.InvariantCulture);

        // m_aHP through m_amingzhong are filled in pairs with the parsed values in the order read
        // above. For example, m_ajianshang receives m_nMaxMp and m_amingzhong receives
        // m_nRevertMp.
        m_aHP.SetData("血量:", m_nMaxHp,0);
        m_aReverHP.SetData("回血:", m_nRevertHp,1);
        m_aAttack.SetData("攻击:", m_nMaxAttack,0);
        m_aDefense.SetData("护甲:", m_nDefense,0);

        m_abaoji.SetData("暴击:", m_nCrit,1);
        m_abaoshang.SetData("爆伤:", m_nCritValue,1);
        m_ashanbi.SetData("闪避:", m_nDoge,1);
        m_ajianshang.SetData("能量:", m_nMaxMp,0);


        m_agongsu.SetData("攻速:", m_nAttackSpeed,1);
        m_amovespeed.SetData("移速:", m_nMoveSpeed,0);
        m_axixue.SetData("吸血:", m_nBlood,1);
        m_amingzhong.SetData("回能:", m_nRevertMp,1);
    }
}
