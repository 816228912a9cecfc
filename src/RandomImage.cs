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
        int nCount = ltSprite.Count;
        // The int overload excludes the upper bound, giving 0..Count-1; ltSprite must not be
        // empty.
        int nboxIndex = UnityEngine.Random.Range(0, nCount);
         GetComponent<Image>().sprite = ltSprite[nboxIndex];
    }
}
