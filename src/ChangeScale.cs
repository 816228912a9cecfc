using UnityEngine;

/// <summary>
/// Scales linearly from the scale at Awake to vToScale over fAllTime seconds, then holds.
/// </summary>
public class ChangeScale : MonoBehaviour {
    public Vector3 vToScale;
    public float fAllTime = 1;

    private float fTime = 0;
    private Vector3 vStartScale;
    private float fScale;

    void Awake () {
        vStartScale = transform.localScale;
	}
	
	void Update () {
        fTime += PublicConst.fDeltaTime;
        // For example, 0.5 seconds into a fAllTime of 1 gives 0.5, halfway between the two scales.
        fScale = fTime / fAllTime;
        fScale = Mathf.Clamp(fScale, 0, 1);
        transform.localScale = Vector3.Lerp(vStartScale, vToScale, fScale);
    }

    private void OnEnable()
    {
        fTime = 0;
        // vStartScale is set in Awake, which runs before the first enable.
        transform.localScale = vStartScale;
    }
}
