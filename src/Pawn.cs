/*
 * Holds a character's tunable combat and movement numbers as public fields with default values,
 * plus the path and offsets for its auto-skill bullet; the class has no behaviour of its own.
 */
using UnityEngine;

public class Pawn : MonoBehaviour
{
    public RouGouAgs m_aRouGouAgs = new RouGouAgs();

    public float Miaosha = 0;
    public float MingZhong = 0;
    public float Crit = 0;
    public float SuckBlood = 0;

    public float fGaiLvWuDi = 0;

    public int MoveSpeed = 1;

    public int AttackSpeed = 10;

    public long MaxHP = 100;
    public long MaxMP = 100;
    public int PhysicsDefense = 100;
    public int AttackValue = 100;

    public float RevertHP = 0.1f;
    public float RevertMP = 0.1f;

    public float Dodge = 0.01f;
    public float CritValue = 1f;

    public float fAttackDis = 3f;
    public float fViewDis = 6;
    public float fTaFangViewDis = 6;

    public float fSkillCDScale = 1;
    public float fR = 1;

    public string strAutoSkillBulletPath;
    public Vector2 vOffsetPos;
    public Vector2 vOffsetSize;
}
