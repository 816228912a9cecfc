// Stand-in for the EasyTouch Controls add-on (ETCBase, ETCButton, ETCJoystick). The host's tap
// presses a button for one frame; move pushes a joystick every frame until release (see PlayerLoop.cs).
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ETCBase : MonoBehaviour
{
    [SerializeField] bool m_bVisible = true;
    [SerializeField] bool m_bActivated = true;
    public bool visible { get => m_bVisible; set => m_bVisible = value; }
    /// <summary>A control that is not activated ignores touches.</summary>
    public bool activated { get => m_bActivated; set => m_bActivated = value; }
}

public class ETCButton : ETCBase
{
    [Serializable] public class OnDownHandler : UnityEvent { }
    [Serializable] public class OnPressedHandler : UnityEvent { }
    [Serializable] public class OnPressedValueandler : UnityEvent<float> { }
    [Serializable] public class OnUPHandler : UnityEvent { }

    public OnDownHandler onDown = new OnDownHandler();
    public OnPressedHandler onPressed = new OnPressedHandler();
    public OnPressedValueandler onPressedValue = new OnPressedValueandler();
    public OnUPHandler onUp = new OnUPHandler();
    public Sprite normalSprite;
    public Sprite pressedSprite;
    bool m_bPressed;
    float m_fPressedTime;

    /// <summary>Shows the sprite of the button's state on its Image.</summary>
    public void ApllyState()
    {
        Image image = GetComponent<Image>();
        if (image != null) image.sprite = m_bPressed ? pressedSprite : normalSprite;
    }

    void Update()
    {
        if (!m_bPressed) return;
        m_fPressedTime += Time.deltaTime;
        onPressed.Invoke();
        onPressedValue.Invoke(m_fPressedTime);
    }

    internal void Tap()
    {
        if (!activated) return;
        m_bPressed = true;
        m_fPressedTime = 0;
        onDown.Invoke();
        PlayerLoop.Step();
        m_bPressed = false;
        onUp.Invoke();
    }
}

public class ETCJoystick : ETCBase
{
    public enum JoystickType { Dynamic, Static }
    [Serializable] public class OnMoveHandler : UnityEvent<Vector2> { }
    [Serializable] public class OnMoveEndHandler : UnityEvent { }

    public OnMoveHandler onMove = new OnMoveHandler();
    public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();
    public JoystickType joystickType { get; set; }
    Vector2? m_vPushed;

    void Update()
    {
        if (m_vPushed.HasValue) onMove.Invoke(m_vPushed.Value);
    }

    /// <summary>A dynamic joystick shows while it is held.</summary>
    internal void Push(Vector2 vDir)
    {
        if (!activated) return;
        m_vPushed = vDir.normalized;
        if (joystickType == JoystickType.Dynamic) visible = true;
    }

    internal void Release()
    {
        if (!m_vPushed.HasValue) return;
        m_vPushed = null;
        if (joystickType == JoystickType.Dynamic) visible = false;
        onMoveEnd.Invoke();
    }
}
