using UnityEngine;

/// <summary>
/// It has no behaviour yet beyond its base class.
/// </summary>
public class NewLobbyUI : UILogicBase
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
