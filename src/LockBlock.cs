/*
 * Registers itself as ConnectCheck.Lock and animates its own sprite. It shrinks the sprite when a
 * Lock block that is still locked is hit, or swaps the sprite image and pops it back in.
 */
using DG.Tweening;
using UnityEngine;

public class LockBlock : BaseBlock
{
    public static LockBlock Inst;
    Transform child;

    void Awake()
    {
        Inst = this;
        child = transform.Find("sprite");
        ConnectCheck.Lock = transform;
    }

    public void LockCheck(Transform hit)
    {
        // The hit block is only tested; the shrink runs on this instance's sprite, and only while
        // the hit block's DisConnectable is true.
        if (Data.blockGroup.Count >= 1 && hit.GetComponent<BaseBlock>().type == "Lock")
        {
            if (hit.GetComponent<BaseBlock>().DisConnectable)
            {
                DoPlayScale(Vector3.one, Vector3.zero);
            }
        }
    }


    // 方块扩大动画
    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        DOTween.To(() => start, x => start = x, finish, 0.15f)
        .OnUpdate(() => { child.localScale = start; });
    }

    // 方块扩大动画
    public override void DoPlaySpriteScale(Vector3 start, Vector3 finish, string str)
    {
        // Starting from zero scale hides the sprite swap until the pop-in tween grows it back.
        child.localScale = Vector3.zero;
        child.GetComponent<UISprite>().spriteName = str;
        DOTween.To(() => start, x => start = x, finish, 0.15f)
       .OnUpdate(() => { child.localScale = start; });
    }
}
