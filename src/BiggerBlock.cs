/*
 * Reacts to a newest chain block with the "Bigger" effect. That block's "scale" child is shown and
 * shrunk, and the other entries of colliderGroup are marked DisConnectable; BackClear lifts that
 * mark again.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
public class BiggerBlock : BaseBlock
{
    public static BiggerBlock Inst;
    private Transform child;
    //邻居
    public List<Transform> colliderGroup = new List<Transform>();
    void Awake()
    {
        Inst = this;
        child = transform.Find("scale");//获得子物体
    }

    public void ConnectCheck()
    {
        // colliderGroup belongs to this instance and is read here, not filled. Only the entry
        // equal to the newest chain block shows its "scale" child and tweens it from one to zero;
        // every other entry hides that child and becomes DisConnectable.
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "Bigger")
        {
            for (int i = 0; i < colliderGroup.Count; i++)
            {
                if (colliderGroup[i] == Data.blockGroup[Data.blockGroup.Count - 1])
                {
                    colliderGroup[i].Find("scale").gameObject.SetActive(true);
                    colliderGroup[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.one, Vector3.zero);
                }
                else
                {
                    colliderGroup[i].Find("scale").gameObject.SetActive(false);
                    colliderGroup[i].GetComponent<BaseBlock>().DisConnectable = true;
                }
            }
        }
    }

    public void BackClear()
    {
        // Acts only while the newest chain block still has the "Bigger" effect, and resets
        // DisConnectable on every entry.
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "Bigger")
        {
            for (int i = 0; i < colliderGroup.Count; i++)
            {
                colliderGroup[i].GetComponent<BaseBlock>().DisConnectable = false;
            }
        }
    }


    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        // Scale tween of the "scale" child over 0.15 s with DOTween's default ease.
        DOTween.To(() =>
        {
            return start;
        }, (x) =>
        {
            start = x;
        }, finish, 0.15f)
      .OnUpdate(() =>
      {
          child.localScale = start;
      });
    }
}
