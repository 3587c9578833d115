// Stand-in for the third-party assets the scripts use (UI windows and bars, IT_Gesture input, water rendering): not the real assets.
using System;
using UnityEngine;

public class UIWindow : MonoBehaviour
{
    /// <summary>Windows start closed; the object stays active either way</summary>
    public bool IsOpen { get; private set; }

    public void Show()
    {
        IsOpen = true;
    }

    public void Hide()
    {
        IsOpen = false;
    }
}

public class UILoadingBar : MonoBehaviour
{
    public float FillAmount { get; private set; }

    public void SetFillAmount(float amount)
    {
        FillAmount = amount;
    }
}

public class UIUnitFrame_Bar : MonoBehaviour
{
    public int value;
}

public class DragInfo
{
    public bool isMouse;
    public int index;
    public Vector2 delta;
}

public class PinchInfo
{
    public float magnitude;
}

/// <summary>Gesture events; the host raises them for its drag and pinch commands</summary>
public static class IT_Gesture
{
    public static event Action<DragInfo> onDraggingE;
    public static event Action<PinchInfo> onPinchE;

    public static float GetDPIFactor()
    {
        return 1f;
    }

    public static void Dragging(DragInfo dragInfo)
    {
        if (onDraggingE != null) onDraggingE(dragInfo);
    }

    public static void Pinch(PinchInfo pinchInfo)
    {
        if (onPinchE != null) onPinchE(pinchInfo);
    }
}

public class PlanarReflection : MonoBehaviour
{
    public Transform RenderedTile;

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        RenderedTile = tr;
    }
}

public class WaterBase : MonoBehaviour
{
    public Transform RenderedTile;

    public void WaterTileBeingRendered(Transform tr, Camera currentCam)
    {
        RenderedTile = tr;
    }
}
