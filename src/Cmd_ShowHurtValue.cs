using UnityEngine;

/// <summary>
/// Shows a damage number, or a text for the special kind, at a world position.
/// </summary>
public class Cmd_ShowHurtValue : BaseCommandData
{
    public enum HurtType
    {
        E_Normal,
        E_Crit,
        E_Miss,
        E_Spe,
    }

    public HurtType nType;
    public float fValue;
    public Vector3 vPos;
    public string strDes;

    public override CommandType VGetCommandType()
    {
        return CommandType.CmdType_ShowHurtValue;
    }
}
