// Replacement for the NGUI library: a small working stand-in with only the members that the game
// calls. Touch dispatch (press, release, click to the collider under the finger) is the host's.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot
    {
        Left,
        Right,
        Top,
        Bottom,
    }

    public Pivot pivot;
    public int width = 100;
    public int height = 100;
    public Color color = new Color(1, 1, 1, 1);
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UIProgressBar : MonoBehaviour
{
    float fraction;

    // A fraction, kept within 0..1.
    public float value
    {
        get { return fraction; }
        set { fraction = Math.Clamp(value, 0, 1); }
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);

    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        return listener != null ? listener : go.AddComponent<UIEventListener>();
    }
}
