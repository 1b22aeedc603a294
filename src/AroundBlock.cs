/*
 * Hides and restores a block's "sprite" child depending on whether all its neighbours are
 * connected. Each instance registers its own transform in the shared Data.aroundNum list, and
 * AroundRayCast records up to eight neighbours. AroundCheck and BackClear read the newest entry of
 * Data.blockGroup and pick the registered blocks near it. They then shrink or regrow those blocks
 * through DoPlayScale.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
public class AroundBlock : BaseBlock
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static AroundBlock Inst;
    private Transform child;
    /// <summary>
    /// Neighbours recorded by AroundRayCast; AroundCheck and BackClear compare its size with how
    /// many of these are connected.
    /// </summary>
    public List<Transform> aroundBlock = new List<Transform>();

    void Awake()
    {
        Inst = this;
        child = transform.Find("sprite");//获得子物体
        // Every instance empties the shared list here. For objects present when a scene loads,
        // Unity runs all Awake calls before any Start, so the registrations made in Start are
        // kept.
        Data.aroundNum.Clear();
    }
    //挂载数据
    void Start()
    {
        Data.aroundNum.Add(transform);
    }

    public void AroundRayCast()
    {
        // Casts eight 80-unit rays, one per surrounding direction, and appends each first hit. The
        // Vector2 directions convert to Vector3 with z = 0, and a ray with no hit adds nothing, so
        // the list can hold fewer than eight entries.
        RaycastHit hit;
        if (Physics.Raycast(transform.position, new Vector2(-1, 1), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(0, 1), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(1, 1), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(-1, 0), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(1, 0), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(-1, -1), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(0, -1), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(transform.position, new Vector2(1, -1), out hit, 80f))
        {
            aroundBlock.Add(hit.collider.transform);
        }
    }

    public void AroundCheck()
    {
        if (Data.blockGroup.Count >= 1)
        {

            for (int i = 0; i < Data.aroundNum.Count; i++)
            {
                int connectCount = 0;
                // Only registered blocks within 100 units of the newest chain block, measured
                // between local positions, are checked.
                if (Vector3.Distance(Data.blockGroup[Data.blockGroup.Count - 1].transform.localPosition, Data.aroundNum[i].localPosition) < 100f)
                {
                    for (int j = 0; j < Data.aroundNum[i].GetComponent<AroundBlock>().aroundBlock.Count; j++)
                    {
                        if (Data.aroundNum[i].GetComponent<AroundBlock>().aroundBlock[j].GetComponent<BaseBlock>().isConnected)
                        {
                            connectCount++;
                        }
                    }
                    // For example, 5 neighbours with 5 connected gives 5 == 5, and the sprite
                    // shrinks from one to zero. A block with an empty list also passes, since 0 ==
                    // 0.
                    if (connectCount == Data.aroundNum[i].GetComponent<AroundBlock>().aroundBlock.Count)
                    {
                        Data.aroundNum[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.one, Vector3.zero);
                    }
                }
            }

        }
    }

    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {

        // Tweens the captured start value toward finish over 0.2 s with InOutCubic easing, and
        // copies it into the child's local scale on every update.
        DOTween.To(() =>
        {
            return start;
        }, (x) =>
        {
            start = x;
        }, finish, 0.2f).SetEase(Ease.InOutCubic)
        .OnUpdate(() =>
        {
            child.localScale = start;
        });
    }

    public void BackClear()
    {
        if (Data.blockGroup.Count >= 1)
        {
            for (int i = 0; i < Data.aroundNum.Count; i++)
            {
                int connectCount = 0;
                if (Vector3.Distance(Data.blockGroup[Data.blockGroup.Count - 1].transform.localPosition, Data.aroundNum[i].localPosition) < 100f)
                {
                    for (int j = 0; j < Data.aroundNum[i].GetComponent<AroundBlock>().aroundBlock.Count; j++)
                    {
                        if (!Data.aroundNum[i].GetComponent<AroundBlock>().aroundBlock[j].GetComponent<BaseBlock>().isConnected)
                        {
                            connectCount++;
                        }
                    }
                    // Counts unconnected neighbours, so zero means every neighbour is still
                    // connected and the sprite grows back from zero to one.
                    if (connectCount == 0)
                    {
                        Data.aroundNum[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.zero, Vector3.one);
                    }
                }
            }
        }
    }
}
