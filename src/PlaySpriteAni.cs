using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Cycles ltSprite on the Image every fInvTime seconds while enabled, restarting from the first
/// sprite on each enable.
/// </summary>
public class PlaySpriteAni : MonoBehaviour
{
  public List<Sprite> ltSprite = new List<Sprite>();
  public  Image m_aSprite;
  public float fInvTime = 0.2f;
  float    fCurTime;
  int       nIndex;
     // Start is called before the first frame update
   void Start()
   {      
   }

     // Update is called once per frame
   void Update()
   {
      fCurTime += Time.deltaTime;
      if (fCurTime>=fInvTime)
      {
         // Subtracting keeps leftover time, so the rhythm holds when a frame overruns.
         fCurTime -= fInvTime;
         nIndex++;
         // Wraps back to 0 after the last sprite; ltSprite must not be empty.
         nIndex %= ltSprite.Count;
         m_aSprite.sprite = ltSprite[nIndex];
      }
   }
   void OnEnable()
   {
      fCurTime = 0;
      nIndex = 0;
      m_aSprite.sprite = ltSprite[nIndex];
   }
}
