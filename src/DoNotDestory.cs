using UnityEngine;

public class DoNotDestory : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Passing the component keeps its whole GameObject alive across scene loads, so placing it
        // in a scene that is reloaded creates a duplicate each time.
        DontDestroyOnLoad(this);
    }

    // Update is called once per frame
    void Update()
    {
    }
}
