/*
 * Counts keys as they join and leave the connected chain. It toggles the lock once every key
 * registered in ConnectCheck.AllKey is in the chain.
 */
using DG.Tweening;
using UnityEngine;

public class KeyBlock : BaseBlock
{
    public static KeyBlock Inst;
    Transform child;

    void Awake()
    {
        Inst = this;
        child = transform.Find("sprite");
        // Each key adds itself on waking, so AllKey.Count is the total the counter is compared
        // against.
        ConnectCheck.AllKey.Add(transform);
    }

    public void KeyCheck()
    {
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().type == "Key")
        {
            ConnectCheck.Inst.connectKeyNum++;
            // Example with three keys: connecting the third takes connectKeyNum to 3, which equals
            // the count, so the lock sprite becomes "unlock" and its DisConnectable is cleared.
            if (ConnectCheck.AllKey.Count == ConnectCheck.Inst.connectKeyNum)
            {
                LockBlock.Inst.DoPlaySpriteScale(Vector3.zero, Vector3.one, "unlock");
                ConnectCheck.Lock.GetComponent<BaseBlock>().DisConnectable = false;
            }
        }
    }

    public void BackClear()
    {
        // Reads the last group entry, so it only acts while the key is still that entry.
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().type == "Key")
        {
            ConnectCheck.Inst.connectKeyNum--;
            // Relocks only when the count falls from all keys to one short, for example 3 to 2,
            // which undoes exactly the change KeyCheck made.
            if (ConnectCheck.AllKey.Count - 1 == ConnectCheck.Inst.connectKeyNum)
            {
                LockBlock.Inst.DoPlaySpriteScale(Vector3.zero, Vector3.one, "LockBlock");
                ConnectCheck.Lock.GetComponent<BaseBlock>().DisConnectable = true;
            }
        }
    }

    // 方块扩大动画
    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        DOTween.To(() => start, x => start = x, finish, 0.15f)
        .OnUpdate(() => { child.localScale = start; });
    }
}
