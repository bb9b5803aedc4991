// Stand-in for the Control Freak 2 input plug-in: hands every call on to UnityEngine.Input and UnityEngine.Cursor.
using UnityEngine;

namespace ControlFreak2;

/// <summary>
/// Only forwards to Unity's Input; the plug-in's CF2Input also merges its on-screen touch controls.
/// </summary>
public static class CF2Input
{
    public static Vector3 mousePosition
    {
        get { return Input.mousePosition; }
    }

    public static bool GetKey(KeyCode key)
    {
        return Input.GetKey(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
        return Input.GetKeyDown(key);
    }

    public static float GetAxis(string axisName)
    {
        return Input.GetAxis(axisName);
    }

    public static bool GetMouseButtonDown(int button)
    {
        return Input.GetMouseButtonDown(button);
    }
}

public static class CFCursor
{
    public static bool visible
    {
        get { return Cursor.visible; }
        set { Cursor.visible = value; }
    }

    public static CursorLockMode lockState
    {
        get { return Cursor.lockState; }
        set { Cursor.lockState = value; }
    }
}
