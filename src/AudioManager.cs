/*
 * Spawns a sound object from a resource path, with its volume taken from the global sound option.
 */
using UnityEngine;

public class AudioManager : Singleton<AudioManager>
{
    public GameObject PlaySound(string strPath)
    {
        GameObject aGameObject = Singleton<ResouceLoadManager>.Instance.LoadObj(strPath);
        AudioSource aAudioSource = aGameObject.GetComponent<AudioSource>();
        if (null != aAudioSource)
        {
            // Volume is all or nothing: 1 when sound is on, otherwise 0.
            aAudioSource.volume = (Singleton<GameData>.Instance.OpenSound) ? 1 : 0;
        }
        return aGameObject;
    }
    public override void Release()
    {

    }
}
