/*
 * Each time the object is enabled, it schedules DestroyFun to run fAllTime seconds later, which
 * hands the transform to ResouceLoadManager.DestroyObj.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

    public float  fAllTime =3;
    private void Start()
    {
    }

	private void Update ()
    {
    }

    private void OnEnable()
    {
        // CancelInvoke clears any DestroyFun call still pending on this component, so each enable
        // leaves exactly one scheduled call.
        CancelInvoke();

        Invoke("DestroyFun", fAllTime);

    }

    private void DestroyFun()
    {

        Singleton<ResouceLoadManager>.Instance.DestroyObj(transform);
    }
}
