/*
 * Picks one global event and exposes its single attribute value by type. GetGlobeEventData takes
 * the event key from a nonzero config override, else the saved type, else a random pick written
 * into save data. It then loads that event's type and value into a one-entry map.
 * GetCurGlobeEventDataByType and HasKey only read that map, so they report 0 or false until it has
 * run.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

internal class RandomEventManager : Singleton<RandomEventManager>
{

	private Dictionary<int, float> m_mapRandomEventAtrr = new Dictionary<int, float>();

	public JSONNode m_aCurGlobeEvent;
	
	public Dictionary<int, float> mapRandomEventAtrr
	{
		get
		{
			return m_mapRandomEventAtrr;
		}
	}

	public void GetRandomGlobeEvent()
	{
		int nLen = Singleton<AllSkillData>.Instance.m_aAllRandomGlobeData.Count;
		// The int overload excludes the maximum, so the index is a list position from 0 to nLen -
		// 1, while the saved value is the entry's nSN.
		int nIndex = Random.Range(0, nLen);
		JSONNode aGlobe = Singleton<AllSkillData>.Instance.m_aAllRandomGlobeData[nIndex];
		if (null != (object)aGlobe)
		{
			Debug.Log("11111111 " + aGlobe["nSN"].Value);
			int nID = int.Parse(aGlobe["nSN"].Value);
			Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType = nID;
		}
	}
	public void GetGlobeEventData()
	{
		int nKey = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType;
		// The override is used for this lookup only and is not written into save data.
		if(Singleton<AllSkillData>.Instance.m_aConfigData.nRandomSkillSN != 0)
		{
			nKey = Singleton<AllSkillData>.Instance.m_aConfigData.nRandomSkillSN;
		}
		if(nKey == 0)
		{
			GetRandomGlobeEvent();
			nKey = Singleton<GameData>.Instance.m_aSaveData.m_aPlayGameSaveData.nGlobeEventType;
		}
		// Entries are looked up here by their nSN as a string key.
		m_aCurGlobeEvent = Singleton<AllSkillData>.Instance.m_aAllRandomGlobeData[nKey.ToString()];
		
		Debug.Log("GetGlobeEventData m_aGlobeType " + m_aCurGlobeEvent["m_aGlobeType"].Value);
		Debug.Log("GetGlobeEventData nSN " + m_aCurGlobeEvent["nSN"].Value);
		
		int nGlobeType = int.Parse(m_aCurGlobeEvent["m_aGlobeType"].Value);
		float fValue = float.Parse(m_aCurGlobeEvent["m_aValue"].Value, System.Globalization.CultureInfo.InvariantCulture);

		// Clearing first keeps a previous event's attribute from lingering, so the map holds one
		// entry.
		m_mapRandomEventAtrr.Clear();
		if (!(m_mapRandomEventAtrr.ContainsKey(nGlobeType)))
		{
			m_mapRandomEventAtrr.Add(nGlobeType, 0f);
		}	

		m_mapRandomEventAtrr[nGlobeType] = fValue;
	}

	public float GetCurGlobeEventDataByType(T_Globe_Event eType)
	{
		int nKey = (int)eType;
		if(m_mapRandomEventAtrr.ContainsKey(nKey)){
			return m_mapRandomEventAtrr[nKey];
		}
		// Types other than the current event's yield 0.
		return 0;
	}

	public bool HasKey(int nKey)
	{
		// In E_TaFang scenes every key reports absent, although GetCurGlobeEventDataByType still
		// returns the stored value.
		if(PublicConst.m_eCurSceneType == T_CopeSceneType.E_TaFang)
		{
			return false;
		}
		
		return m_mapRandomEventAtrr.ContainsKey(nKey);
	}

	public bool HasKey (T_Globe_Event eType){
		return HasKey((int)eType);
	}
}
