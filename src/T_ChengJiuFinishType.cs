/// <summary>
/// How an achievement is counted. Each value equals its number: the code adds scene types to
/// some of them and also uses raw numbers.
/// </summary>
public enum T_ChengJiuFinishType
{
    E_Type0 = 0,
    E_Type1 = 1,
    E_Type2 = 2,
    E_Type3 = 3,
    E_Type4 = 4,
    E_Type5 = 5,
    E_Type7 = 7,
    E_Type8 = 8,
    E_Type9 = 9,
    E_Type10 = 10,
    E_Type11 = 11,
    E_Type12 = 12,
    E_Type13 = 13,
    E_Type14 = 14,
    E_Type15 = 15,
    E_Type16 = 16,
    E_Type17 = 17,
    E_Type51 = 51,
    E_Type52 = 52,
    E_Type53 = 53,
    E_Type54 = 54,
    E_Type58 = 58,
    E_Type59 = 59,
    E_Type60 = 60,
    E_Type61 = 61,
    E_Type62 = 62,
    E_Type63 = 63,
    E_Type64 = 64,
    E_Type65 = 65,
}
