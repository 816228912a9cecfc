using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The battle's fighters and bullets: the hero, the AI heroes and every other control by id, with
/// the searches the skills, bullets and AI make among them. A fighter's foes are the living ones of
/// another camp.
/// </summary>
public class PlayerManager : Singleton<PlayerManager>
{
    public PlayerControl PlayerControlCom { get; private set; }
    public List<PlayerControl> m_ltAIPlayerControl = new List<PlayerControl>();
    List<ControlBase> m_ltControlBase = new List<ControlBase>();
    List<BulletBase> m_ltBullet = new List<BulletBase>();

    /// <summary>
    /// Loads the hero's prefab (Prefer/Hero/Hero{nSN}) at vPos and starts it as the player.
    /// </summary>
    public PlayerControl SpawnPlayer(int nSN, Vector3 vPos)
    {
        GameObject aObj = Singleton<ResouceLoadManager>.Instance.LoadObj("Prefer/Hero/Hero" + nSN);
        aObj.transform.position = vPos;
        PlayerControlCom = aObj.GetComponent<PlayerControl>();
        PlayerControlCom.nSN = nSN;
        PlayerControlCom.m_eCamp = T_Camp.Player;
        PlayerControlCom.Init();
        AddControlBase(PlayerControlCom);
        // In tower defence the hero is the first of the heroes the AI plays.
        if (PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
            m_ltAIPlayerControl.Add(PlayerControlCom);
        return PlayerControlCom;
    }

    /// <summary>
    /// A hero the AI plays (Prefer/Hero/AIHero{nSN}), on the player's side.
    /// </summary>
    public PlayerControl SpawnAIPlayer(int nSN)
    {
        PlayerControl a = Singleton<ResouceLoadManager>.Instance.LoadObj("Prefer/Hero/AIHero" + nSN).GetComponent<PlayerControl>();
        a.nSN = nSN;
        a.m_eCamp = T_Camp.Player;
        a.Init();
        AddControlBase(a);
        m_ltAIPlayerControl.Add(a);
        return a;
    }

    public void AddControlBase(ControlBase a)
    {
        if (!m_ltControlBase.Contains(a))
            m_ltControlBase.Add(a);
    }

    public ControlBase GetControlBaseByID(int nID)
    {
        return m_ltControlBase.Find(a => null != a && a.nID == nID);
    }

    public PlayerControl GetAIPlayerControl(int nID)
    {
        return m_ltAIPlayerControl.Find(a => a.nID == nID);
    }

    /// <summary>
    /// A dead fighter leaves the lists and its object goes back to the pool; the heroes stay.
    /// </summary>
    public void DelControlBase(int nID)
    {
        ControlBase a = GetControlBaseByID(nID);
        if (null == a || a == PlayerControlCom || m_ltAIPlayerControl.Contains(a as PlayerControl))
            return;
        m_ltControlBase.Remove(a);
        a.Release();
        Singleton<ResouceLoadManager>.Instance.DestroyObj(a.transform);
    }

    /// <summary>
    /// Removes every fighter but the heroes.
    /// </summary>
    public void DelOtherControl()
    {
        foreach (ControlBase a in m_ltControlBase.ToArray())
        {
            if (null != a)
                DelControlBase(a.nID);
        }
        m_ltControlBase.RemoveAll(a => null == a);
    }

    public void AddBullet(BulletBase a)
    {
        if (!m_ltBullet.Contains(a))
            m_ltBullet.Add(a);
    }

    public void DelBullet(BulletBase a)
    {
        m_ltBullet.Remove(a);
    }

    /// <summary>
    /// Takes every bullet off the map.
    /// </summary>
    public void DelBullet()
    {
        foreach (BulletBase a in m_ltBullet.ToArray())
        {
            if (null != a)
                a.DoDestroy();
        }
        m_ltBullet.Clear();
    }

    bool IsEnemy(ControlBase self, ControlBase other)
    {
        return null != self && null != other && other != self && !other.bDie && other.gameObject.activeInHierarchy && other.m_eCamp != self.m_eCamp;
    }

    public List<ControlBase> GetEnemyByDis(Vector3 vPos, float fDis, ControlBase self)
    {
        return m_ltControlBase.FindAll(a => IsEnemy(self, a) && Vector2.Distance(vPos, a.GetColliderPos()) <= fDis + a.fPlayerR);
    }

    public ControlBase GetNearEnemyControlBase(ControlBase self, float fDis)
    {
        return GetNearEnemyExitListControlBase(self, null, fDis);
    }

    /// <summary>
    /// The nearest foe within fDis that is not in ltExclude.
    /// </summary>
    public ControlBase GetNearEnemyExitListControlBase(ControlBase self, List<ControlBase> ltExclude, float fDis)
    {
        ControlBase aNear = null;
        float fNear = fDis;
        foreach (ControlBase a in m_ltControlBase)
        {
            if (!IsEnemy(self, a) || (null != ltExclude && ltExclude.Contains(a)))
                continue;
            float f = Vector2.Distance(self.GetPos(), a.GetPos());
            if (f <= fNear)
            {
                fNear = f;
                aNear = a;
            }
        }
        return aNear;
    }

    /// <summary>
    /// The direction to the nearest foe within fDis, or zero when there is none.
    /// </summary>
    public Vector2 GetAngleByNearEnemyControlBase(ControlBase self, float fDis, out ControlBase enemy)
    {
        enemy = GetNearEnemyControlBase(self, fDis);
        return null == enemy ? Vector2.zero : GetAngleByTwoControl(self, enemy);
    }

    public Vector2 GetAngleByTwoControl(ControlBase from, ControlBase to)
    {
        return (to.GetColliderPos() - from.GetColliderPos()).normalized;
    }

    /// <summary>
    /// A random living fighter of the player's side.
    /// </summary>
    public ControlBase GetRandomCOntrolBase()
    {
        List<ControlBase> lt = m_ltControlBase.FindAll(a => null != a && !a.bDie && a.m_eCamp == T_Camp.Player);
        return lt.Count == 0 ? null : lt[Random.Range(0, lt.Count)];
    }

    /// <summary>
    /// A random living wave enemy.
    /// </summary>
    public ControlBase GetRandomEnemyControlBase()
    {
        List<ControlBase> lt = m_ltControlBase.FindAll(a => null != a && !a.bDie && a.bEnemyWave);
        return lt.Count == 0 ? null : lt[Random.Range(0, lt.Count)];
    }

    /// <summary>
    /// The living wave enemies.
    /// </summary>
    public int GetEnemyWaveCount()
    {
        return m_ltControlBase.FindAll(a => null != a && !a.bDie && a.bEnemyWave).Count;
    }

    /// <summary>
    /// A fighter's place by kills: one more than the number of others with more kills.
    /// </summary>
    public int GetKillRank(ControlBase self)
    {
        return 1 + m_ltControlBase.FindAll(a => null != a && a != self && a.nKillNum > self.nKillNum).Count;
    }

    public List<ControlBase> GetAllControlBase()
    {
        return m_ltControlBase;
    }

    /// <summary>
    /// Ends the battle: every fighter and bullet goes.
    /// </summary>
    public void Release()
    {
        DelBullet();
        foreach (ControlBase a in m_ltControlBase)
        {
            if (null != a)
            {
                a.Release();
                Object.Destroy(a.gameObject);
            }
        }
        m_ltControlBase.Clear();
        m_ltAIPlayerControl.Clear();
        PlayerControlCom = null;
    }
}
