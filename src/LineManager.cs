/*
 * Grows a line widget toward Data.connectLength by tweening a static value for 0.1 seconds and
 * copying it to the widget's width or height.
 */
using DG.Tweening;
using UnityEngine;

public class LineManager : MonoBehaviour
{
    private float time = 0.1f;
    Tween tween;
    UIWidget widget;
    /// <summary>
    /// Every line shares this static value, so each new tween starts wherever the last one stopped
    /// unless ResetValue first sets it back to 64.
    /// </summary>
    public static int value;

    void Awake()
    {
        widget = GetComponent<UIWidget>();
    }

    public void RightDirection()
    {
        // NGUI keeps the pivot edge fixed while the size changes, so with the Left pivot the width
        // grows rightward; each direction method pins one edge this way.
        widget.pivot = UIWidget.Pivot.Left;
        tween = DOTween.To(() => value, x => value = x, Data.connectLength, time)
       .OnUpdate(() => { widget.width = value; });
    }
    public void LeftDirection()
    {
        widget.pivot = UIWidget.Pivot.Right;
        tween = DOTween.To(() => value, x => value = x, Data.connectLength, time)
       .OnUpdate(() => { widget.width = value; });
    }
    public void UpDirection()
    {
        widget.pivot = UIWidget.Pivot.Top;
        tween = DOTween.To(() => value, x => value = x, Data.connectLength, time)
     .OnUpdate(() => { widget.height = value; });
    }
    public void DownDirection()
    {
        widget.pivot = UIWidget.Pivot.Bottom;
        tween = DOTween.To(() => value, x => value = x, Data.connectLength, time)
       .OnUpdate(() => { widget.height = value; });
    }

    public void ResetValue()
    {
        value = 64;
    }

    public void KillTween()
    {
        if (Data.lineGroup.Count >= 1)
        {
            // Kill(true) completes the newest line's tween before killing it, so its size jumps
            // straight to the target.
            Data.lineGroup[Data.lineGroup.Count - 1].transform.Find("line").GetComponent<LineManager>().tween.Kill(true);
        }

    }
}
