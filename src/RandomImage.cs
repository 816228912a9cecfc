using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RandomImage : MonoBehaviour
{
    public List<Sprite> ltSprite = new List<Sprite>();
    // Start is called before the first frame update
     public void Start()
    {
        // The int overload excludes the upper bound, giving 0..Count-1; ltSprite must not be
        // empty.
        int nIndex = Random.Range(0, ltSprite.Count);
         GetComponent<Image>().sprite = ltSprite[nIndex];
    }
}
