// Stand-in for NGUI, the UI kit the menus are built with: widgets keep what the scripts set and
// show nothing. Written from the scripts' calls, not from NGUI's code.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Vector3 worldCenter => transform.position;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UILabel : UIWidget
{
    public string text;
}

/// <summary>A button; its clicks reach the scripts as messages, which the host sends.</summary>
public class UIButton : MonoBehaviour
{
}

public class UICamera : MonoBehaviour
{
    /// <summary>Where the last touch was, on screen; the host sets it with each touch.</summary>
    public static Vector2 lastTouchPosition;
}

public static class NGUITools
{
    /// <summary>A copy of prefab under parent, at its origin.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        var child = (GameObject)Object.Instantiate(prefab, parent.transform.position, parent.transform.rotation);
        child.transform.parent = parent.transform;
        child.transform.localPosition = Vector3.zero;
        child.transform.localRotation = Quaternion.identity;
        return child;
    }
}
