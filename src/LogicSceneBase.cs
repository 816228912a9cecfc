using UnityEngine;

public class LogicSceneBase : MonoBehaviour
{
    public virtual void Release()
    {
        RemoveMsgReceived();
    }
    public virtual void Init()
    {
        AddMsgReceived();
    }

    public virtual void Tick(float deltaTime)
    {
    }

    protected virtual void AddMsgReceived()
    {

    }

    protected virtual void RemoveMsgReceived()
    {

    }
    public virtual void OnLevelLoaded()
    {

    }


    /// <summary>
    /// Goes to another scene: this scene logic releases its objects and windows and gives way to a
    /// new T on the same object, which starts next frame.
    /// </summary>
    public void ChangeSceneLogic<T>() where T : LogicSceneBase
    {
        Release();
        Destroy(this);
        gameObject.AddComponent<T>();
    }

    private void Update()
    {
        Tick(Time.deltaTime);
    }
    /// <summary>
    /// Init runs from Start, once per component; Release is never called here, so the owner must
    /// call it.
    /// </summary>
    private void Start()
    {
        Init();
    }

}
