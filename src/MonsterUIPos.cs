using UnityEngine;

/// <summary>
/// Holds only an ID; it has no behaviour of its own.
/// </summary>
public class MonsterUIPos : MonoBehaviour
{
    public int nID;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
