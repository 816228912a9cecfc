/*
 * Shows an unlocked pet or hero on a panel and fires a caller-supplied callback when its button is
 * clicked. Each SetData overload fills the texts, picks a bottom sprite by quality, and loads an
 * animation object onto the panel at the hidden placeholder's position. That object is kept in
 * m_aCurSpriteAni until OnButtonClick destroys it and then invokes OnButtonEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SongCongwuUIDev : MonoBehaviour
{
    /// <summary>
    /// 按钮事件（播放动画、关闭UI、播放声音）
    /// </summary>
    public System.Action OnButtonEvent;
    /// <summary>
    /// 底
    /// </summary>
    public Image m_aBottom;
    
    /// <summary>
    /// 物体
    /// </summary>
    public GameObject m_aImage;

    /// <summary>
    /// 皮肤介绍文字
    /// </summary>
    public Text m_aDesText;

    /// <summary>
    /// 解锁之后的提示
    /// </summary>
    public Text m_aTitipText;

    /// <summary>
    /// 当前的动画
    /// </summary>
    private GameObject m_aCurSpriteAni;

    public void OnButtonClick()
    {
        // Null until a SetData overload has run, so a click then only fires the callback.
        if (null != this.m_aCurSpriteAni)
        {
            // The animation is destroyed before the callback runs.
            Singleton<ResouceLoadManager>.Instance.DestroyObj(this.m_aCurSpriteAni.transform);
        }

        if (null != OnButtonEvent)
        {
            OnButtonEvent();
        }
    }

    /// <summary>
    /// 设置宠物数据
    /// </summary>
    /// <param name="aPetData">A pet data.</param>
    public void SetData(PetData aPetData, string strDes, string strTitip)
    {
        // The placeholder only marks where the animation goes, so it is hidden and only the loaded
        // animation shows.
        this.m_aImage.SetActive(false);
        this.m_aBottom.sprite = Singleton<UIManager>.Instance.GetPetBottomSpriteByQuality(aPetData.m_eQuality);
        this.m_aDesText.text = strDes;
        this.m_aTitipText.text = strTitip;

        //设置动画
        this.m_aCurSpriteAni = Singleton<ResouceLoadManager>.Instance.LoadObj(aPetData.AniPath);
        // Parenting with false keeps the prefab's local values; the next lines then untint it and
        // move it onto the placeholder's world position.
        this.m_aCurSpriteAni.transform.SetParent(this.transform, false);
        // The loaded prefab must carry an Image component.
        this.m_aCurSpriteAni.GetComponent<Image>().color = Color.white;
        this.m_aCurSpriteAni.transform.position = this.m_aImage.transform.position;
    }

    /// <summary>
    /// 设置英雄数据
    /// </summary>
    /// <param name="nHeroSN">The hero serial number.</param>
    public void SetData(int nHeroSN, string strTitip)
    {
        this.m_aTitipText.text = strTitip;

        // Hero data is keyed by the serial number as a string, so 1001 looks up "1001".
        SimpleJSON.JSONNode aJsonNode = Singleton<AllSkillData>.Instance.m_aAllHeroData[nHeroSN.ToString()];
        string strAni = aJsonNode["m_astrAni"].Value;

        this.m_aImage.SetActive(false);
        // Heroes always use the E_Lev4 bottom, unlike pets, whose bottom follows their own
        // quality.
        this.m_aBottom.sprite = Singleton<UIManager>.Instance.GetPetBottomSpriteByQuality(T_Quality.E_Lev4);

        //设置动画
        this.m_aCurSpriteAni = Singleton<ResouceLoadManager>.Instance.LoadObj(strAni);
        this.m_aCurSpriteAni.transform.SetParent(this.transform, false);
        this.m_aCurSpriteAni.GetComponent<Image>().color = Color.white;
        this.m_aCurSpriteAni.transform.position = this.m_aImage.transform.position;

        this.m_aDesText.text = aJsonNode["m_sDes"].Value;
    }
}
