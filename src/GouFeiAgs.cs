/*
 * A serializable holder for a list of EnemyAttribute entries and one RouGouAgs value, both created
 * non-null.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;
using System;

[System.Serializable]
public class GouFeiAgs
{
    public List<EnemyAttribute> m_ltAttr = new List<EnemyAttribute>();
    public RouGouAgs m_aRouGouAgs = new RouGouAgs();

}
