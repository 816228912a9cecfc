/// <summary>
/// One attribute and its value: a stat cap, or a monster's attribute.
/// </summary>
[System.Serializable]
public class EnemyAttribute
{
    public T_BaseCharacterAttribute m_eType;
    public float fValue;
}
