using UnityEngine;
//gm命令工具
public class GMCMD : MonoBehaviour
{

    string str = "1、英雄碎片，\n2、金币，\n3、所有技能，\n4、伙计碎片，\n5、伙计，\n6、英雄";
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public bool bShowTipe = true;
    void OnGUI()
    {       
    }
}
