/*
 * Places one monster's marker on the UI. Show picks the case: a health slider over the monster,
 * or, for a wave enemy more than 15 units from the player, a position icon on the edge of a
 * minimap background. ShowHP and ShowPosUI reparent this object and switch the slider and icon to
 * match. Both write into the RectTransform cached in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterHP : MonoBehaviour
{
    public int nID;
    public bool bEnemyWave;
    public Image m_aPosImage;
    public Slider m_aHP;
    RectTransform aRectTransform;
    private void Awake()
    {
        aRectTransform = GetComponent<RectTransform>();
    }
    public void Show(Vector3 vPos,float fCurHP,float fMaxHP, Transform aParent, RectTransform aMiniMapBG)
    {
        if (bEnemyWave)
        {
            // For a wave enemy when there is no player control component, neither branch runs and
            // the marker keeps its last state.
            if (null != Singleton<PlayerManager>.Instance.PlayerControlCom)
            {
                if (Vector3.Distance(vPos, Singleton<PlayerManager>.Instance.PlayerControlCom.GetPos()) < 15)
                {
                    ShowHP(vPos,fCurHP, fMaxHP, aParent);
                }
                else
                {
                    // Assigning to a Vector2 drops z, so the direction uses only x and y.
                    Vector2 aVec = vPos - Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position;
                    aVec.Normalize();
                    // The unit direction is scaled to half the background size. For example,
                    // direction (0.6, 0.8) on a 200 by 100 background gives (60, 40).
                    aVec = new Vector2(aVec.x * aMiniMapBG.sizeDelta.x/2f, aVec.y * aMiniMapBG.sizeDelta.y / 2f);
                    ShowPosUI(aVec, aMiniMapBG.gameObject);
                }
            }
        }
        else
        {
            ShowHP(vPos, fCurHP, fMaxHP, aParent);
        }
    }

    void ShowHP(Vector3 vPos, float fCurHP, float fMaxHP, Transform aParent)
    {
        m_aPosImage.gameObject.SetActive(false);
        this.gameObject.transform.SetParent(aParent, false);
        m_aHP.gameObject.SetActive(true);
        // At full health (ratio 1 or above) the whole marker is hidden, so bars show only on
        // damaged monsters.
        if (fCurHP / fMaxHP < 1)
        {
            this.gameObject.SetActive(true);
            // Lifts the point 0.2 units before converting it to UI space.
            vPos = vPos + new Vector3(0, 0.2f, 0);
            Vector2 aVec = Singleton<UIManager>.Instance.WorldToLocalPointInRectangle(vPos);
            aRectTransform.anchoredPosition = aVec;
            m_aHP.value = fCurHP / fMaxHP;
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    void ShowPosUI(Vector2 vPos,GameObject aParent)
    {
        m_aPosImage.gameObject.SetActive(true);
        m_aHP.gameObject.SetActive(false);
        this.gameObject.SetActive(true);
        this.gameObject.transform.SetParent(aParent.transform, false);
        aRectTransform.anchoredPosition = vPos;
    }
}
