/*
 * Spins the object about z at fZ degrees per second, and resets it to its parent's orientation
 * each enable.
 */
using UnityEngine;

public class BulletRotationMove : MonoBehaviour {

    [Header("旋转速度")]
    public float fZ = 1;

    public void Update()
    {
        transform.Rotate(new Vector3(0,0,fZ * PublicConst.fDeltaTime));
    }

    public void OnEnable()
    {
        transform.localRotation = Quaternion.identity;
    }
}
