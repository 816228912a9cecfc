/*
 * A singleton that owns the UI hierarchy. It holds a registry of UILogicBase windows, to which it
 * forwards Tick and Release, and a layer parent Transform for each window level. Sprite lookups
 * use "atlasPath:spriteName" strings, and each atlas is cached by its path after the first load.
 * It converts between world and UI coordinates, and it creates the loading, message box and tips
 * windows when they are first needed.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class UIManager : Singleton<UIManager>
{
    public Transform UIRoot
    {
        get { return m_aUIRoot; }
        private set
        {
            m_aUIRoot = value;
        }
    }

    private List<UILogicBase> m_ltUIBase = new List<UILogicBase>();

    public Camera UICamera { get { return m_aUICamera; } }
    private LoadingUI m_aLoading;
    private TipsUILogic m_aTipsUILogic;
    private MessageBoxUI m_aMessageBox;
    private bool m_bLoadingStatus;

    private Camera m_aUICamera;

    private Dictionary<string, SpriteAtlas> m_mapSpriteAtlas = new Dictionary<string, SpriteAtlas>();

    public Transform m_aHideParent;
    private Transform m_aUIRoot;
    public RectTransform UIRootRectTransform;
    public Canvas UIRootCanvas;
    private Transform m_aHUDParent;
    private Transform m_aMenuParent;
    private Transform m_aPopUIParent;
    private Transform m_aMsgBoxParent;
    private Transform m_aLowLoadingParent;
    private Transform m_aLoadingParent;
    private Transform m_aTopParent;

    public UIManager()
    {
        // The constructor needs objects tagged "UIRoot" and "Hide" in the scene; if either is
        // missing, reading .transform from the null result throws.
        m_aUIRoot= GameObject.FindGameObjectWithTag("UIRoot").transform;
        UIRootCanvas= m_aUIRoot.GetComponent<Canvas>();
        UIRootRectTransform= m_aUIRoot.GetComponent<RectTransform> ();
        m_aUICamera = UIRootCanvas.worldCamera;
        m_aHideParent = GameObject.FindGameObjectWithTag("Hide").transform;
        // Transform.Find returns null when no child has that name, and GetUILevelParent then
        // returns null for that level.
        m_aHUDParent = m_aUIRoot.transform.Find("HUDParent");
        m_aMenuParent = m_aUIRoot.transform.Find("MenuParent");
        m_aPopUIParent = m_aUIRoot.transform.Find("PopUIParent");
        m_aMsgBoxParent = m_aUIRoot.transform.Find("MsgBoxParent");
        m_aLowLoadingParent= m_aUIRoot.transform.Find("LowLoading");
        m_aLoadingParent = m_aUIRoot.transform.Find("LoadingParent");
        m_aTopParent = m_aUIRoot.transform.Find("TopParent");
    }
    
    /// <summary>
    /// Returns the new count, which is the 1-based position of the added UI; adding the same UI
    /// twice is not checked.
    /// </summary>
    public int AddUI(UILogicBase _ui)
    {
        m_ltUIBase.Add(_ui);
        return m_ltUIBase.Count;
    }

    public UILogicBase GetUI(System.Type uiType)
    {
        // Compares exact types, so asking for a base type does not match a subclass instance; the
        // first match in registration order is returned.
        return m_ltUIBase.FirstOrDefault(_ui => _ui.GetType() == uiType);
    }

    public void RemoveUI(UILogicBase _ui)
    {
        m_ltUIBase.Remove(_ui);
    }

    public void Release()
    {
        // Each registered UI is released in order before the list is emptied.
        for (int i = 0; i < m_ltUIBase.Count; i++)
        {
            m_ltUIBase[i].Release();
        }
        m_ltUIBase.Clear();
    }

    public Transform GetUILevelParent(E_UIWindow_Level eLevel)
    {
        switch (eLevel)
        {
            case E_UIWindow_Level.E_UIWindow_Level_HUD:
                return m_aHUDParent;
            case E_UIWindow_Level.E_UIWindow_Level_Menu:
                return m_aMenuParent;
            case E_UIWindow_Level.E_UIWindow_Level_PopUI:
                return m_aPopUIParent;
            case E_UIWindow_Level.E_UIWindow_Level_MsgBox:
                return m_aMsgBoxParent;
            case E_UIWindow_Level.E_UIWindow_Level_LowLoading:
                return m_aLowLoadingParent;
            case E_UIWindow_Level.E_UIWindow_Level_Loading:
                return m_aLoadingParent;
            case E_UIWindow_Level.E_UIWindow_Level_Top:
                return m_aTopParent;
        default:
                return null;
        }
    }

    //主循环更新ui
    public void Tick(float deltaTime)
    {
        for (int i = 0; i < m_ltUIBase.Count; i++)
        {
            m_ltUIBase[i].Tick(deltaTime);
        }
    }
    #region 图集

    public Sprite SetSpriteFromSpriteAtlas(string SpriteAtlasPath)
    {
        if (string.IsNullOrEmpty(SpriteAtlasPath))
        {
            return null;
        }
        // For example, "Prefer/UI/Atlas/BuffIcon:Lev1" splits into the atlas path and the sprite
        // "Lev1"; a string with no colon or with more than one returns null.
        string[] strs = SpriteAtlasPath.Split(':');
        if (strs.Length == 2)
        {
            return SetSpriteFromSpriteAtlas(strs[0], strs[1]);
        }
       
        return null;
    }

    /// <summary>
    /// 获取背包物品品质Icon
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public Sprite GetSpriteByQuality(T_Quality eType)
    {
        // The prefix has exactly one colon, so the split below always gives two parts; a quality
        // outside the four cases leaves the sprite name empty.
        string strSpriteAtlasPath = "Prefer/UI/Atlas/BuffIcon:";
        switch (eType)
        {
            case T_Quality.E_Lev1:
            strSpriteAtlasPath += "Lev1";
                break;
            case T_Quality.E_Lev2:
                strSpriteAtlasPath += "Lev2";
                break;
            case T_Quality.E_Lev3:
                strSpriteAtlasPath += "Lev3";
                break;
            case T_Quality.E_Lev4:
                strSpriteAtlasPath += "Lev4";
                break;
        }

        string[] strs = strSpriteAtlasPath.Split(':');
        if (strs.Length == 2)
        {
            return SetSpriteFromSpriteAtlas(strs[0], strs[1]);
        }
        return null;
    }
    /// <summary>
    /// 获取背包物品品质底盘Icon
    /// </summary>
    /// <param name="eType"></param>
    /// <returns></returns>
    public Sprite GetPetBottomSpriteByQuality(T_Quality eType)
    {
        string strSpriteAtlasPath = "Prefer/UI/Atlas/PetIcon:";
        switch (eType)
        {
            case T_Quality.E_Lev1:
                strSpriteAtlasPath += "Lev1";
                break;
            case T_Quality.E_Lev2:
                strSpriteAtlasPath += "Lev2";
                break;
            case T_Quality.E_Lev3:
                strSpriteAtlasPath += "Lev3";
                break;
            case T_Quality.E_Lev4:
                strSpriteAtlasPath += "Lev4";
                break;
        }

        string[] strs = strSpriteAtlasPath.Split(':');
        if (strs.Length == 2)
        {
            return SetSpriteFromSpriteAtlas(strs[0], strs[1]);
        }
        return null;
    }

    public Sprite SetSpriteFromSpriteAtlas(string SpriteAtlasPath,string spriteName)
    {
        // A cached atlas is used directly; a failed load is not cached, so the load is tried again
        // on the next request.
        if (m_mapSpriteAtlas.ContainsKey(SpriteAtlasPath))
        {
            return m_mapSpriteAtlas[SpriteAtlasPath].GetSprite(spriteName);
        }
        SpriteAtlas atlas = Singleton<ResouceLoadManager>.Instance.LoadNoInstance<SpriteAtlas>(SpriteAtlasPath);
        if (null != atlas)
        {
            if (!m_mapSpriteAtlas.ContainsKey(SpriteAtlasPath))
            {
                m_mapSpriteAtlas.Add(SpriteAtlasPath, atlas);
            }
            return atlas.GetSprite(spriteName);
        }
        return null;
    }

    public SpriteAtlas GetSpriteAsset(string SpriteAtlasPath)
    {
        // Only atlases already cached by SetSpriteFromSpriteAtlas are returned; this method never
        // loads one, and it needs the same colon form as the sprite lookups.
        string[] strs = SpriteAtlasPath.Split(':');
        if (strs.Length == 2)
        {
            if (m_mapSpriteAtlas.ContainsKey(strs[0]))
            {
                return m_mapSpriteAtlas[strs[0]];
            }
        }
        return null;
    }
    #endregion

    //世界坐标转ui坐标
    public Vector2 WorldToLocalPointInRectangle(Vector3 vWorldPos)
    {
        Vector2 result = new Vector2();
        // Converts the world point to the screen with Camera.main, then to a local point in the UI
        // root rect with the UI camera.
        Vector3 vScreenPos = Camera.main.WorldToScreenPoint(vWorldPos);
        RectTransformUtility.ScreenPointToLocalPointInRectangle(UIRootRectTransform, vScreenPos, UICamera, out result);
        return result;
    }

    //ui到世界
    public Vector2 ScreenPointToWorldPoint(Vector2 vScreenPos)
    {
        // Treats the input as an offset from the screen centre. For example, (0,0) on a 1920x1080
        // screen becomes (960,540); the halves use integer division.
        vScreenPos = new Vector2(vScreenPos.x + (Screen.width / 2), vScreenPos.y + (Screen.height / 2));
        Vector3 vWorldPos;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(UIRootRectTransform, vScreenPos, Camera.main, out vWorldPos);
        return vWorldPos;
    }

    /// <summary>
    /// 打开关闭Loading界面
    /// </summary>
    public void OnOpenLoading(bool bOpen)
    {
        if (bOpen)
        {
            // The loading window is created on first open and then reused; closing before any open
            // does nothing.
            if (m_aLoading == null)
            {
                m_aLoading = new LoadingUI();
                m_aLoading.Init();
            }
            m_aLoading.Open();
        }
        else
        {
            m_aLoading?.Close();
        }
    }

    public void OpenMessageBoxOne(string strMessage, System.Action _CallBack = null)
    {
        // One message box instance is shared by both methods, so a new call replaces the text and
        // callbacks of the box already shown.
        if (m_aMessageBox == null)
        {
            m_aMessageBox = new MessageBoxUI();
            m_aMessageBox.Init();
        }
        // Passes mode 0 with no second callback; the two-button form below passes mode 1 with both
        // callbacks.
        m_aMessageBox.SetData(strMessage, 0, _CallBack,null);
        m_aMessageBox.Open();
    }

    public void OpenMessageBoxTwo(string strMessage, System.Action _YesCallBack = null, System.Action _NoCallBack = null)
    {
        if (m_aMessageBox == null)
        {
            m_aMessageBox = new MessageBoxUI();
            m_aMessageBox.Init();
        }
        m_aMessageBox.SetData(strMessage, 1, _YesCallBack, _NoCallBack);
        m_aMessageBox.Open();
    }

    public void OpenTipsUI()
    {    
        // A new TipsUILogic is created on every call, and the reference to any earlier one is
        // replaced.
        m_aTipsUILogic = new TipsUILogic();
        m_aTipsUILogic.Init();
        m_aTipsUILogic.Open();

    }
}
