/*
 * Runs the in-battle HUD: player and boss bars, stat texts, floating damage numbers, per-monster
 * health bars, the pet speech bubble and skill aiming. Init picks which panels show from the
 * current scene type and joystick setting, and InitPlayerData then wires the move joystick, the
 * skill joystick and the skill buttons. Input leaves through the public Action fields or as
 * commands sent to CommandManager. A skill button press (AttackDown) records nAttackID and shows
 * an aiming aid. FixedUpdate keeps that aid on the player each physics step, and releasing the
 * skill joystick (SkillMoveEnd) reports the aim and resets it. Death and victory are reported one
 * second later with the current layer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class MainUIDev : UIDevBase
{
    public GameObject m_aCube;
    /// <summary>
    /// Resource path of the damage-number prefab; GetHurtFontTween loads a fresh instance from it
    /// for every number shown.
    /// </summary>
    string HurtFontPath = "Prefer/UI/HurtFontPre";
    /// <summary>
    /// Bars created by ShowMonsterHP; SetMonsterHP and DelMonsterHP find them by nID with
    /// List.Find, so only the first bar with a given ID is ever updated or removed.
    /// </summary>
    List<MonsterHP> ltMonsterHP = new List<MonsterHP>();
    /// <summary>
    /// Target rotation for the aiming arrow and for SkillJokQua; set by AttackDown and
    /// SkillJoystickHandlerMoving, and eased toward in FixedUpdate.
    /// </summary>
    Quaternion QuaArraws = Quaternion.identity;
    /// <summary>
    /// Smoothed aim rotation that is sent through OnSkillJokQua each physics step while the skill
    /// joystick is visible and neither the arrow nor the position marker is active.
    /// </summary>
    Quaternion SkillJokQua = Quaternion.identity;
    /// <summary>
    /// Raised by SkillMoveEnd with the aim direction, the world target point, the pressed skill ID
    /// and true, unless the position aim was over a non-floor point.
    /// </summary>
    public Action<Vector2, Vector3, int, bool> SkillJoystick;
    /// <summary>
    /// The bool is true when movement stops (zero vector) and false while moving, whether the input
    /// comes from the touch joystick or the keyboard.
    /// </summary>
    public Action<Vector2, bool> MoveJoystick;
    public Action OnRestCallEvent;
    public Action<BuffDataBase> OnSelectBuffCallEvent;
    public Action<Quaternion> OnSkillJokQua;
    public Action OnShowShuijinReawardUIEvent;

    public GameObject m_aLeft;
    public GameObject m_aMiniMap;

    public Slider m_PlayerHP;
    public Text m_aPlayerHPText;
    public Text m_aPlayerMPText;
    public Slider m_PlayerMP;

    public Slider m_BossHP;
    public Slider m_BossMP;

    public GameObject m_aPreMoveJoy;
    public ETCJoystick joystick;
    public ETCJoystick Skilljoystick;
    public List<SkillButtonCom> m_arrAttack;
    public GameObject m_aArrows;

    public Image m_aPosBG;
    public Image m_aPosMove;

    public Text m_aAttack;
    public Text m_aLayer;
    public Text m_aDefense;

    public GameObject m_aBossHP;
    public SelectBuffDev m_aSelectBuffDev;
    public GameObject m_aHurtFont;
    public String strMonsterHPPath;
    public String strSelfMonsterHPPath;
    public Transform m_aMonsterHPParent;
    public GameObject m_aPetTalk;
    public Text m_aTalkText;
    public GameObject m_bgNormal;
    public GameObject m_bgDaluandou;
    public Text m_aShengyu;
    public Text m_aJisha;
    RectTransform m_aArrowsRect;
    RectTransform m_aPosBGRect;
    RectTransform m_aPosMoveRect;
    public RectTransform m_aMiniMapBG;
    public Text m_aRandomSkillText;
    public SkillButtonCom m_aExtendSkillObj;
    public SkillButtonCom m_aGeniusSkillObj;
    public GameObject m_aGouFeiRank;
    public Text m_aRankText;
    public Text m_aTaFangLayer;
    public Text m_aMoshiText;

    void Start()
    {
        // Cached here because FixedUpdate writes these anchored positions every step.
        m_aArrowsRect = m_aArrows.GetComponent<RectTransform>();
        m_aPosBGRect = m_aPosBG.GetComponent<RectTransform>();
        m_aPosMoveRect = m_aPosMove.GetComponent<RectTransform>();
    }

    float fpMaxHP;
    float fpCurHP;
    float fbMaxHP;
    float fbCurHP;
    float fpMaxMP;
    float fpCurMP;
    float fbMaxMP;
    float fbCurMP;

    internal void Init()
    {
        // Daluandou and Goufei scenes use the alternative background and kill tips; the rank panel
        // starts hidden in both branches and is shown only by the Goufei block below.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou || PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            m_bgNormal.SetActive(false);
            m_bgDaluandou.SetActive(true);
            m_aDaluandouKillTipsDev.gameObject.SetActive(true);
            m_aGouFeiRank.SetActive(false);
        }
        else
        {
            m_aGouFeiRank.SetActive(false);
            m_bgNormal.SetActive(true);
            m_bgDaluandou.SetActive(false);
            m_aDaluandouKillTipsDev.gameObject.SetActive(false);
        }

        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
        {
            m_aGouFeiRank.SetActive(true);
            // In Goufei only the first attack button stays; every other index is hidden.
            for (int i = 0; i < m_arrAttack.Count; i++)
            {
                if (i != 0)
                {
                    m_arrAttack[i].gameObject.SetActive(false);
                }
            }
        }

        // The TaFang block runs after this one, so it overrides the m_aPreMoveJoy state chosen
        // here.
        if (Singleton<GameData>.Instance.FixMoveJoystick)
        {
            joystick.joystickType = ETCJoystick.JoystickType.Static;
            m_aPreMoveJoy.SetActive(false);
        }
        else
        {
            joystick.joystickType = ETCJoystick.JoystickType.Dynamic;
            joystick.visible = false;
            m_aPreMoveJoy.SetActive(true);
        }

        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            // TaFang hides all movement and attack input, the left panel and the minimap, and
            // shows the layer banner and the m_aMoshiText panel.
            m_aPreMoveJoy.SetActive(false);
            joystick.gameObject.SetActive(false);
            m_arrAttack[0].transform.parent.gameObject.SetActive(false);
            m_aLeft.SetActive(false);
            m_aMiniMap.SetActive(false);
            m_aMiniMapBG.gameObject.SetActive(false);
            SetTaFangLayerActive();

            m_aMoshiText.transform.parent.gameObject.SetActive(true);
        }
    }

    public void SetTaFangLayerActive()
    {
        // Turning the parent off and then on makes Unity run its components' OnDisable and
        // OnEnable again. Both the text and its background image then get alpha 1 with their RGB
        // kept.
        m_aTaFangLayer.transform.parent.gameObject.SetActive(false);
        m_aTaFangLayer.transform.parent.gameObject.SetActive(true);
        m_aTaFangLayer.color = new Color(m_aTaFangLayer.color.r, m_aTaFangLayer.color.g, m_aTaFangLayer.color.b, 1f);
        Color aBGColor = m_aTaFangLayer.transform.parent.gameObject.GetComponent<Image>().color;
        m_aTaFangLayer.transform.parent.gameObject.GetComponent<Image>().color = new Color(aBGColor.r, aBGColor.g, aBGColor.b, 1f);
    }

    int nLayer = 0;
    /// <summary>
    /// The stored layer is the value later passed to OnShowPlayerDieEvent and OnShowVictoryUIEvent;
    /// both labels get the same text, e.g. 3 gives "第3关".
    /// </summary>
    public void SetLayer(int _nLayer)
    {
        nLayer = _nLayer;
        m_aLayer.text = "第" + nLayer.ToString() + "关";
        m_aTaFangLayer.text = "第" + nLayer.ToString() + "关";
    }

    public void InitPlayerData(float _fpMaxHP, float _fpCurHP, float _fpMaxMP, float _fpCurMP)
    {
        fpMaxHP = _fpMaxHP;
        fpCurHP = _fpCurHP;
        fpMaxMP = _fpMaxMP;
        fpCurMP = _fpCurMP;
        // AddListener adds rather than replaces, so calling this method twice registers each
        // handler twice.
        joystick.onMove.AddListener(JoystickHandlerMoving);
        joystick.onMoveEnd.AddListener(MoveEnd);
        Skilljoystick.onMove.AddListener(SkillJoystickHandlerMoving);
        Skilljoystick.onMoveEnd.AddListener(SkillMoveEnd);
        // The skill joystick starts inactive; "aa", run 0.1 s later, activates it and hides its
        // object until a skill button shows it.
        Skilljoystick.activated = false;
        Invoke("aa", 0.1f);
        // Only the m_arrAttack buttons get press callbacks here; the extend and genius buttons are
        // just given their skill and icon.
        for (int i = 0; i < m_arrAttack.Count; i++)
        {
            SetButtonCallBackEvent(m_arrAttack[i]);
        }

        m_aSelectBuffDev.SelectCallBack = SelectBuffCallBack;

        if (Singleton<PlayerManager>.Instance.PlayerControlCom.m_aExtendSkill != null)
        {
            m_aExtendSkillObj.gameObject.SetActive(true);
            BaseSkill aSkill = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aExtendSkill;
            Sprite aSkillSp = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkill.m_aSkillData.SkillIconPath);
            m_aExtendSkillObj.InitCD(aSkill, aSkillSp);
        }
        else
        {
            m_aExtendSkillObj.gameObject.SetActive(false);
        }

        // The genius button is shown only when such a skill exists and NormalBeiDong() returns
        // false for it.
        if (Singleton<PlayerManager>.Instance.PlayerControlCom.m_aGeniusSkill != null && !Singleton<PlayerManager>.Instance.PlayerControlCom.m_aGeniusSkill.NormalBeiDong())
        {
            m_aGeniusSkillObj.gameObject.SetActive(true);
            BaseSkill aSkill = Singleton<PlayerManager>.Instance.PlayerControlCom.m_aGeniusSkill;
            Sprite aSkillSp = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(aSkill.m_aSkillData.SkillIconPath);
            m_aGeniusSkillObj.InitCD(aSkill, aSkillSp);
        }
        else
        {
            m_aGeniusSkillObj.gameObject.SetActive(false);
        }
    }

    private void SelectBuffCallBack(BuffDataBase aBuffData)
    {
        // Brings back the fixed joystick that ShowSelectBuff hid; in dynamic mode it stays hidden.
        if (Singleton<GameData>.Instance.FixMoveJoystick)
            joystick.visible = true;

        OnSelectBuffCallEvent?.Invoke(aBuffData);
    }

    public void InitEnemyData(float _fbMaxHP, float _fbCurHP, float _fbMaxMP, float _fbCurMP)
    {
        fbMaxHP = _fbMaxHP;
        fbCurHP = _fbCurHP;
        fbMaxMP = _fbMaxMP;
        fbCurMP = _fbCurMP;
    }

    internal void ShowPetTalk(String strTalk)
    {
        m_aPetTalk.SetActive(true);
        m_aTalkText.text = strTalk;
        // A new talk cancels the previous call's close, so each talk shows for 4 s.
        CancelInvoke("ClosePetTalk");
        Invoke("ClosePetTalk", 4f);
    }

    public void SetPetTalkPos(Vector3 vPos)
    {
        // Raises the anchor 0.4 world units above the given position before converting it into the
        // HUD's local coordinates.
        vPos = vPos + new Vector3(0, 0.4f, 0);
        Vector2 vUIPos = Singleton<UIManager>.Instance.WorldToLocalPointInRectangle(vPos);
        m_aPetTalk.GetComponent<RectTransform>().anchoredPosition = vUIPos;
    }
    private void ClosePetTalk()
    {
        m_aPetTalk.SetActive(false);
    }

    internal void ShowSelectBuff(List<BuffDataBase> ltBuffDataBase, int nLayer, bool bEndLess)
    {
        // Hides both joysticks and every aiming aid, so no skill aim is left on screen while the
        // buff panel is open.
        joystick.visible = false;
        Skilljoystick.visible = false;
        m_aArrows.gameObject.SetActive(false);
        m_aPosBG.gameObject.SetActive(false);
        m_aSelectBuffDev.gameObject.SetActive(true);
        m_aSelectBuffDev.InitData(ltBuffDataBase, nLayer, bEndLess);
    }

    internal void ShowBossHP(bool bShow)
    {
        m_aBossHP.SetActive(bShow);
    }

    internal void OnPlayerStun()
    {
        // Stops an arrow aim that is in progress; once m_aArrows is inactive, FixedUpdate no
        // longer moves it.
        if (m_aArrows.activeInHierarchy)
        {
            m_aArrows.SetActive(false);
        }
    }

    internal void ShowMonsterHP(int nID, T_Camp eCamp, bool bEnemyWave, Vector3 vPos,float fCurHP,float fMaxHP)
    {
        String strHPPath = strMonsterHPPath;
        // Units of the player camp get the strSelfMonsterHPPath prefab; every other camp uses
        // strMonsterHPPath.
        if (T_Camp.Player == eCamp)
            strHPPath = strSelfMonsterHPPath;

        GameObject aMonsterHPObj = Singleton<ResouceLoadManager>.Instance.LoadObj(strHPPath);
        MonsterHP aMonsterHP = aMonsterHPObj.GetComponent<MonsterHP>();
        aMonsterHP.nID = nID;
        aMonsterHP.bEnemyWave = bEnemyWave;
        ltMonsterHP.Add(aMonsterHP);
        // Passing false keeps the bar from holding its world position, so it takes the parent's
        // local space before Show places it.
        aMonsterHPObj.transform.SetParent(m_aMonsterHPParent, false);

        aMonsterHP.Show(vPos, fCurHP, fMaxHP, m_aMonsterHPParent, m_aMiniMapBG);
    }

    public void SetMonsterHP(int nID, Vector3 vPos, float fCurHP, float fMaxHP)
    {
        MonsterHP aMonsterHP = ltMonsterHP.Find(b => b.nID == nID);
        // IDs with no bar are ignored.
        if (aMonsterHP != null)
        {
            aMonsterHP.Show(vPos, fCurHP, fMaxHP, m_aMonsterHPParent, m_aMiniMapBG);
        }
    }

    public void DelMonsterHP(int nID)
    {
        MonsterHP aMonsterHP = ltMonsterHP.Find(b => b.nID == nID);
        if (null != aMonsterHP)
        {
            // The object is destroyed through ResouceLoadManager and then dropped from the list,
            // so later calls with this ID do nothing.
            Singleton<ResouceLoadManager>.Instance.DestroyObj(aMonsterHP.transform);
            ltMonsterHP.Remove(aMonsterHP);
        }
    }

    public Action<int> OnShowPlayerDieEvent;
    public Action<int> OnShowVictoryUIEvent;

    internal void ShowPlayerDie()
    {
        // The layer is read when the delayed call runs, so a SetLayer during that second changes
        // the reported value; ShowPlayerVictory works the same way.
        Invoke("DoShowPlayerDie", 1f);
    }

    internal void ShowPlayerVictory()
    {
        Invoke("DoShowPlayerVictory", 1f);
    }

    internal void DoShowPlayerVictory()
    {
        OnShowVictoryUIEvent?.Invoke(nLayer);
    }

    internal void DoShowPlayerDie()
    {
        OnShowPlayerDieEvent?.Invoke(nLayer);
    }


    void aa()
    {
        // Runs 0.1 s after InitPlayerData through Invoke.
        Skilljoystick.activated = true;
        Skilljoystick.gameObject.SetActive(false);
    }

    public void InitSkillButton(List<BaseSkill> ltSkill)
    {
        // Entry 0 of ltSkill is skipped and skill i goes to button i-1, so a list of four fills
        // buttons 0 to 2; a null entry clears its button.
        for (int i = 1; i < ltSkill.Count; i++)
        {
            int nButtonIndex = i - 1;
            if (ltSkill[i] == null)
            {
                m_arrAttack[nButtonIndex].EmptySkill();
                continue;
            }
            Sprite aSkillSp = Singleton<UIManager>.Instance.SetSpriteFromSpriteAtlas(ltSkill[i].m_aSkillData.SkillIconPath);
            m_arrAttack[nButtonIndex].InitCD(ltSkill[i], aSkillSp);
        }
    }

    /// <summary>
    /// The max setters only store the value; the bar and text show it on the next SetPCurHP or
    /// SetPCurMP.
    /// </summary>
    public void SetPMaxHP(float fValue)
    {
        fpMaxHP = fValue;
    }
    public void SetPMaxMP(float fValue)
    {
        fpMaxMP = fValue;
    }


    public void SetPCurHP(float fValue)
    {
        fpCurHP = fValue;
        // Fill is current over max; e.g. 250 of 1000 gives 0.25 and the text "250/1000", both
        // values rounded to whole numbers.
        m_PlayerHP.value = fpCurHP / fpMaxHP;
        m_aPlayerHPText.text = fpCurHP.ToString("0") + "/" + fpMaxHP.ToString("0");
    }
    public void SetPCurMP(float fValue)
    {
        fpCurMP = fValue;
        m_PlayerMP.value = fpCurMP / fpMaxMP;
        m_aPlayerMPText.text = fpCurMP.ToString("0") + "/" + fpMaxMP.ToString("0");
    }
    public void SetBCurHP(float fValue)
    {
        fbCurHP = fValue;
        // The boss bars have no text, and their maxima come only from InitEnemyData.
        m_BossHP.value = fbCurHP / fbMaxHP;
    }
    public void SetBCurMP(float fValue)
    {
        fbCurMP = fValue;
        m_BossMP.value = fbCurMP / fbMaxMP;
    }



    //技能ui
    public void StartCD(int nID, float fCD)
    {
        // Lookup checks the genius button first, then the attack list; an unknown ID does nothing.
        SkillButtonCom aSkillButtonCom = GetSkillButtonCom(nID);
        if (null == aSkillButtonCom)
            return;
        aSkillButtonCom.StartCD(fCD);
    }

    public void SetAttack(float fValue)
    {
        m_aAttack.text = fValue.ToString("0");
    }

    public void SetDefense(float fValue)
    {
        m_aDefense.text = fValue.ToString("0");
    }

    public void SetMoShie(int nNum)
    {
        m_aMoshiText.text = nNum.ToString();
    }


    public void OnRestButton()
    {
        // In a PuTong scene, when Tongguangshuijin equals PublicConst.AllShuijin, the crystal
        // reward UI opens and UnLockShuiJinCount goes up by one instead of the rest event firing.
        if (Singleton<GameData>.Instance.Tongguangshuijin == PublicConst.AllShuijin && PublicConst.m_eCurSceneType == T_CopeSceneType.E_PuTong)
        {
            OnShowShuijinReawardUIEvent?.Invoke();
            Singleton<GameData>.Instance.UnLockShuiJinCount += 1;
        }
        else
        {
            OnRestCallEvent?.Invoke();
        }
    }

    void ShuijinReawardRestButton()
    {
        // Raises the rest event without the crystal check made in OnRestButton.
        OnRestCallEvent?.Invoke();
    }  
    

    public void ShowHurtValue(Vector3 vPos, float fValue, string strDes, int nHurtType = 0)
    {
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
        {
            // In TaFang, normal, crit and miss numbers are dropped; every other hurt type is still
            // shown.
            if (nHurtType == (int)Cmd_ShowHurtValue.HurtType.E_Normal || nHurtType == (int)Cmd_ShowHurtValue.HurtType.E_Crit || nHurtType == (int)Cmd_ShowHurtValue.HurtType.E_Miss)
            {
                return;
            }
        }

        HurtFontTween aHurtFontTween = GetHurtFontTween();
        if (null != aHurtFontTween)
        {
            aHurtFontTween.gameObject.SetActive(true);
            aHurtFontTween.Show(vPos, fValue, nHurtType, strDes);
        }
    }

    HurtFontTween GetHurtFontTween()
    {
        // Each call loads a new instance and parents it under m_aHurtFont; when loading yields
        // null, ShowHurtValue shows nothing.
        GameObject aHurtFontObj = Singleton<ResouceLoadManager>.Instance.LoadObj(HurtFontPath);
        if (null != aHurtFontObj)
        {
            aHurtFontObj.transform.SetParent(m_aHurtFont.transform, false);
            return aHurtFontObj.GetComponent<HurtFontTween>();
        }

        return null;
    }

    Queue<HurtFontTween> ltShowHurtFontTween;
    #region 移动

    Vector2 inputVector;
    Vector2 SkillInputVector;//施放技能 遥感方向
    Vector3 SkillInputPos;

    float m_fSkillJoystickAngle = 0f;
    private bool bCancleSkill = false;

    //点击后
    void JoystickHandlerMoving(Vector2 vDir)
    {
        inputVector = vDir;
        MoveJoystick?.Invoke(inputVector, false);
    }

    void MoveEnd()
    {
        inputVector = Vector2.zero;
        MoveJoystick?.Invoke(inputVector, true);
    }
    #endregion

    #region Skill 

    private void FixedUpdate()
    {
        if (PublicConst.m_eCurSceneType != T_CopeSceneType.E_TaFang)
        {
            // In dynamic mode the placeholder is shown whenever the real joystick is hidden.
            if (!Singleton<GameData>.Instance.FixMoveJoystick)
            {
                m_aPreMoveJoy.SetActive(!joystick.visible);
            }
        }

        if (m_aArrows.activeInHierarchy)
        {
            // Keeps the arrow on the player's converted HUD position each step, since the player
            // moves while aiming.
            m_aArrowsRect.anchoredPosition = Singleton<UIManager>.Instance.WorldToLocalPointInRectangle(Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position);
            // Inside FixedUpdate Time.deltaTime is the fixed step, so a 0.02 s step eases 40% of
            // the remaining angle each time.
            m_aArrows.transform.rotation = Quaternion.Slerp(m_aArrows.transform.rotation, QuaArraws, Time.deltaTime * 20);

        }
        else if (m_aPosBG.gameObject.activeInHierarchy)
        {
            m_aPosBGRect.anchoredPosition = Singleton<UIManager>.Instance.WorldToLocalPointInRectangle(Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position);
            float fWidth = m_aPosBGRect.rect.width / 2f;
            // The knob offset is the input vector times half the background width; e.g. width 200
            // and input (1,0) put it 100 units right of centre.
            m_aPosMoveRect.anchoredPosition = SkillInputVector * fWidth;
            // The target is taken from the background and knob positions added together, converted
            // to a world point.
            SkillInputPos = Singleton<UIManager>.Instance.ScreenPointToWorldPoint(m_aPosBGRect.anchoredPosition + m_aPosMoveRect.anchoredPosition);
            // When assigned, m_aCube follows the computed target point.
            if (null != m_aCube)
            {
                m_aCube.transform.position = SkillInputPos;
            }
            // Over floor the marker is white and release casts; otherwise it turns red and
            // bCancleSkill makes SkillMoveEnd skip SkillJoystick.
            if (MyTools.IsFloot(SkillInputPos))
            {
                m_aPosBG.color = Color.white;
                m_aPosMove.color = Color.white;
                bCancleSkill = false;
            }
            else
            {
                m_aPosBG.color = Color.red;
                m_aPosMove.color = Color.red;
                bCancleSkill = true;
            }
        }
        else if (Skilljoystick.visible)
        {
            // Uses half the arrow's easing rate, so this rotation follows more slowly.
            SkillJokQua = Quaternion.Slerp(SkillJokQua, QuaArraws, Time.deltaTime * 10);
            OnSkillJokQua?.Invoke(SkillJokQua);
        }

        //键盘
        if (!joystick.visible)
        {
            // Keyboard axes are read only while the on-screen joystick is hidden, and MoveJoystick
            // fires every step, with true repeatedly when there is no input.
            float fHor = Input.GetAxis("Horizontal");//获取水平方向
            float fVer = Input.GetAxis("Vertical");//获取垂直方向
            inputVector = new Vector2(fHor, fVer);
            if (inputVector == Vector2.zero)
            {
                MoveJoystick?.Invoke(inputVector, true);
            }
            else
            {
                MoveJoystick?.Invoke(inputVector, false);
            }
                
        }
    }

    void SkillJoystickHandlerMoving(Vector2 vDir)
    {
        SkillInputVector = vDir;
        // Signed angle in degrees, between -180 and 180, from PublicConst.Right to the stick
        // direction; it becomes a Z rotation for the arrow target.
        m_fSkillJoystickAngle = Vector2.SignedAngle(PublicConst.Right, SkillInputVector);
        QuaArraws = Quaternion.Euler(0, 0, m_fSkillJoystickAngle);
    }

    void SkillMoveEnd()
    {
        // Fires before the reset below, because it needs the aim values and the skill ID that the
        // reset clears.
        if (!bCancleSkill)
            SkillJoystick?.Invoke(SkillInputVector, SkillInputPos, nAttackID, true);

        SkillInputVector = Vector2.zero;
        SkillInputPos = Vector3.zero;
        nAttackID = 0;
        m_aPosBG.gameObject.SetActive(false);
        Skilljoystick.gameObject.SetActive(false);
        m_aArrows.gameObject.SetActive(false);

        // Cleared so the next aim starts out not cancelled.
        bCancleSkill = false;
    }

    //************Skill 技能
    void AttackUp(int nID)
    {
    }

    /// <summary>
    /// Queued through VQueueCommand, carrying how long the button has been held.
    /// </summary>
    void AttackPressedValue(int nID, float fPressedTime)
    {
        //不确定方向的技能
        Cmd_AttackPressedValue aCmd_AttackPressedValue = new Cmd_AttackPressedValue();
        aCmd_AttackPressedValue.nAttackIndex = nID;
        aCmd_AttackPressedValue.fPressedTime = fPressedTime;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd_AttackPressedValue);
    }

    void AttackPressed(int nID)
    {

        //不确定方向的技能
        Cmd_AttackPressed aCmd_AttackPressed = new Cmd_AttackPressed();
        aCmd_AttackPressed.nAttackIndex = nID;
        Singleton<CommandManager>.Instance.VQueueCommand(aCmd_AttackPressed);
    }

    int nAttackID = 0;
    /// <summary>
    /// AttackDown records the ID that SkillMoveEnd later reports, sends Cmd_AttackDown through
    /// VTriggerCommand rather than the queue, and then shows an aiming aid chosen by the button's
    /// direction type.
    /// </summary>
    void AttackDown(int nID)
    {
        nAttackID = nID;
        SkillButtonCom aSkillButton = GetSkillButtonCom(nID);

        Cmd_AttackDown aCmd_AttackDown = new Cmd_AttackDown();
        aCmd_AttackDown.nAttackIndex = nID;
        Singleton<CommandManager>.Instance.VTriggerCommand(aCmd_AttackDown);

        BaseSkill aSkill = Singleton<PlayerManager>.Instance.PlayerControlCom.GetSkillById(nID);
        //无技能
        if (null == aSkill)
            return;

        if (T_SkillDirectionType.E_Null == aSkillButton.m_eDirectionType)
        {
            //瞬时技能 不显隐影
        }
        else if (T_SkillDirectionType.E_Arrows == aSkillButton.m_eDirectionType)
        {
            Skilljoystick.gameObject.SetActive(true);
            Vector3 vTempPos = aSkillButton.transform.position;
            Skilljoystick.gameObject.transform.position = vTempPos;
            // The button named "SkillButtonLow" gets its joystick one unit higher than the button.
            if (aSkillButton.gameObject.name == "SkillButtonLow")
            {
                Skilljoystick.gameObject.transform.position = vTempPos + new Vector3(0, 1f, 0);
            }
            Skilljoystick.visible = true;

            m_aArrows.gameObject.SetActive(true);
            Vector3 vPos = Camera.main.WorldToScreenPoint(Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position);
            m_aArrows.gameObject.transform.position = vPos;

            ControlBase aBase = null;
            // The arrow starts pointed at the nearest enemy, and QuaArraws is set to the same
            // rotation so no easing happens until the stick moves.
            Vector2 vDir = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(Singleton<PlayerManager>.Instance.PlayerControlCom, float.MaxValue, out aBase);
            float fAngle = MyTools.GetAngleByDir(vDir);
            m_aArrows.transform.rotation = Quaternion.Euler(0f, 0f, fAngle);
            SkillInputVector = vDir;
            m_fSkillJoystickAngle = fAngle;
            QuaArraws = m_aArrows.transform.rotation;
        }
        else if (T_SkillDirectionType.E_Pos == aSkillButton.m_eDirectionType)
        {
            Skilljoystick.gameObject.SetActive(true);
            Skilljoystick.gameObject.transform.position = aSkillButton.transform.position;
            Skilljoystick.visible = true;

            m_aPosBG.gameObject.SetActive(true);
            Vector3 vPosPlayer = Singleton<PlayerManager>.Instance.PlayerControlCom.transform.position;
            ControlBase aBase = null;
            Vector2 vDir = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(Singleton<PlayerManager>.Instance.PlayerControlCom, float.MaxValue, out aBase);
            // The knob starts toward the nearest enemy, normalized, or centred when no enemy is
            // returned.
            if (null != aBase)
            {
                SkillInputVector = vDir.normalized;
            }
            else
            {
                SkillInputVector = Vector2.zero;
            }

            Vector3 vTempPos = Camera.main.WorldToScreenPoint(vPosPlayer);
            m_aPosBG.gameObject.transform.position = vTempPos;
        }
        else if (T_SkillDirectionType.E_Dir == aSkillButton.m_eDirectionType)
        {
            Skilljoystick.gameObject.SetActive(true);
            Skilljoystick.gameObject.transform.position = aSkillButton.transform.position;
            Skilljoystick.visible = true;
            ControlBase aBase = null;
            Vector2 vDir = Singleton<PlayerManager>.Instance.GetAngleByNearEnemyControlBase(Singleton<PlayerManager>.Instance.PlayerControlCom, float.MaxValue, out aBase);
            float fAngle = MyTools.GetAngleByDir(vDir);
            QuaArraws = Quaternion.Euler(0f, 0f, fAngle);
            // No arrow is shown; SkillJokQua snaps to the enemy angle so OnSkillJokQua starts from
            // it.
            SkillJokQua = QuaArraws;
        }
    }

    private void SetButtonCallBackEvent(SkillButtonCom aSkillButton)
    {
        // Each lambda reads nSkillID when the event fires, so a skill given to the button after
        // this wiring still reports its current ID.
        aSkillButton.m_aButton.onDown.AddListener(() =>
        {
            AttackDown(aSkillButton.nSkillID);
        });

        aSkillButton.m_aButton.onPressed.AddListener(() =>
        {
            AttackPressed(aSkillButton.nSkillID);
        });

        aSkillButton.m_aButton.onPressedValue.AddListener((float fPressedTime) =>
        {
            AttackPressedValue(aSkillButton.nSkillID, fPressedTime);
        });

        aSkillButton.m_aButton.onUp.AddListener(() =>
        {
            AttackUp(aSkillButton.nSkillID);
        });
    }

    SkillButtonCom GetSkillButtonCom(int nID)
    {
        // If an attack button shares this ID, the genius button is returned instead; null is
        // returned when no button matches.
        if(m_aGeniusSkillObj.nSkillID == nID)
        {
            return m_aGeniusSkillObj;
        }
        return m_arrAttack.Find(a => a.nSkillID == nID);
    }
    #endregion

    public void OnPauseButton()
    {
        Debug.Log("OnPauseButton1111111111  bShowAD = " + PublicConst.bShowAD.ToString() + " bShowLoading = " + PublicConst.bShowLoading.ToString());
        // Ignored while the ad or loading flag is set.
        if (PublicConst.bShowAD || PublicConst.bShowLoading)
            return;
        if (OnShowPlayerDataEvent != null)
        {
            OnShowPlayerDataEvent();
            return;
        }
        Debug.Log("OnPauseButton22222222  OnShowPlayerDataEvent is Null ");
    }

    public Action OnShowPlayerDataEvent;

    /// <summary>
    /// Unity calls this with true when the app goes to the background and false when it returns.
    /// Pausing schedules bShowAD to be cleared after one second, and OnPauseButton runs on both
    /// transitions but returns early while either flag is set.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Invoke("SetShowAD", 1.0f);
        }
        OnPauseButton();
    }

    void SetShowAD()
    {
        PublicConst.bShowAD = false;
    }
    public void ShowSceneRandomSkill(BaseSkill m_aCurRandomSkill)
    {
        // A null skill hides the panel.
        if (m_aCurRandomSkill != null)
        {
            m_aRandomSkillText.gameObject.transform.parent.gameObject.SetActive(true);
            m_aRandomSkillText.text = string.Format(StringData.suijijineng_1, m_aCurRandomSkill.m_aSkillData.m_strSkillName);
        }
        else
        {
            m_aRandomSkillText.gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public DaluandouKillTipsDev m_aDaluandouKillTipsDev;

    public void SetShengyuNum(int nNum)
    {
        // Scene types other than these two leave the text unchanged.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Daluandou)
            m_aShengyu.text = string.Format(StringData.daluandou_1, nNum);
        else if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_Goufei)
            m_aShengyu.text = string.Format(StringData.goufei_1, nNum);
    }

    public void SetJiSha(int nNum)
    {
        m_aJisha.text = string.Format(StringData.daluandou_2, nNum);
    }

    internal void ShowKillTips(string strKillerName, string strBeKilledName)
    {
        m_aDaluandouKillTipsDev.ShowKillTips(strKillerName, strBeKilledName);
    }

    public void SetGouFeiRank(String strRank)
    {
        m_aRankText.text = strRank;
    }
}
