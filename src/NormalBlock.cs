/*
 * Scales a normal block's sprite child, either plainly or after swapping its sprite image.
 */
using DG.Tweening;
using UnityEngine;

public class NormalBlock : BaseBlock
{
    public static NormalBlock Inst;
    Transform child;
    Tween tween;

    void Awake()
    {
        Inst = this;
        child = transform.Find("sprite");
    }

    // 方块扩大动画
    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        // Completes any pending sprite-swap tween first so it stops writing localScale beside the
        // new tween. Only DoPlaySpriteScale stores into tween.
        if (tween!=null)
        {
            tween.Kill(true);
        }
       DOTween.To(() => start, x => start = x, finish, 0.15f)
      .OnUpdate(() => { child.localScale = start; });
    }

    // 方块扩大动画
    public override void DoPlaySpriteScale(Vector3 start, Vector3 finish, string str)
    {
        child.localScale = Vector3.zero;
        child.GetComponent<UISprite>().spriteName = str;
        tween = DOTween.To(() => start, x => start = x, finish, 0.2f)
       .OnUpdate(() => { child.localScale = start; }).SetEase(Ease.InOutCubic);
    }
}
