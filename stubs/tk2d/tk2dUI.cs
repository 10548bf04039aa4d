// Stand-in for 2D Toolkit (tk2d): UI items, toggle button, scrollable area, UI manager and UI time.
using System;
using UnityEngine;

public struct tk2dUITouch
{
    public Vector2 position;
    public Vector2 deltaPosition;
    public float deltaTime;
    public int fingerId;
}

public class tk2dUIItem : MonoBehaviour
{
    public event Action OnDown;
    public event Action OnRelease;
    public event Action OnClick;
    public event Action<tk2dUIItem> OnUpUIItem;

    public tk2dUITouch Touch { get; private set; }

    // Host members: what a finger on the item does.
    public void SimulateClick()
    {
        if (OnDown != null) OnDown();
        if (OnRelease != null) OnRelease();
        if (OnClick != null) OnClick();
        if (OnUpUIItem != null) OnUpUIItem(this);
    }

    public void SimulatePress(Vector2 screen)
    {
        Touch = new tk2dUITouch { position = screen };
        if (OnDown != null) OnDown();
    }

    public void SimulateDrag(Vector2 screen)
    {
        Touch = new tk2dUITouch { position = screen, deltaPosition = screen - Touch.position, deltaTime = Time.unscaledDeltaTime };
    }

    public void SimulateRelease()
    {
        if (OnRelease != null) OnRelease();
    }
}

public class tk2dUIBaseItemControl : MonoBehaviour
{
    public tk2dUIItem uiItem;
}

public class tk2dUIToggleButton : tk2dUIBaseItemControl
{
    public event Action<tk2dUIToggleButton> OnToggle;
    bool isOn;

    public bool IsOn
    {
        get { return isOn; }
        set
        {
            if (isOn == value) return;
            isOn = value;
            if (OnToggle != null) OnToggle(this);
        }
    }

    // Hooked in OnEnable and again in Start, since uiItem may be set after AddComponent.
    void OnEnable() { Hook(); }
    void Start() { Hook(); }
    void OnDisable() { if (uiItem) uiItem.OnClick -= Flip; }

    void Hook()
    {
        if (!uiItem) return;
        uiItem.OnClick -= Flip;
        uiItem.OnClick += Flip;
    }

    void Flip() { IsOn = !IsOn; }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
    public enum Axes { XAxis, YAxis }

    public GameObject contentContainer;
    public Axes scrollAxes = Axes.YAxis;
    public float ContentLength;
    public float Value;
}

public class tk2dUIManager : MonoBehaviour
{
    public static tk2dUIManager Instance;
    public Camera UICamera;

    void Awake() { Instance = this; }

    public Camera GetUICameraForControl(GameObject control)
    {
        return UICamera != null ? UICamera : Camera.main;
    }
}

public static class tk2dUITime
{
    public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
