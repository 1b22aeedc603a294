/*
 * Turns an Expand block into a source of rays once it is the newest entry of Data.blockGroup.
 * ExpandRayCast casts a ray from it for each direction flag that is set and collects the first
 * collider each ray hits. It then clears DisConnectable on those blocks and grows their sprites
 * from zero. BackClear reverses this and empties the list. Both methods work on the ExpandBlock of
 * the last group entry rather than on the instance they are called on, so the static Inst can
 * reach them.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ExpandBlock : BaseBlock
{
    /// <summary>
    /// Holds the most recently awakened ExpandBlock; with several in a scene only the last one is
    /// kept.
    /// </summary>
    public static ExpandBlock Inst;

    /// <summary>
    /// Transforms hit by this block's rays. ExpandRayCast adds to it and only BackClear empties it,
    /// so a second ExpandRayCast with no BackClear in between appends again.
    /// </summary>
    public List<Transform> expandBlock = new List<Transform>();
    /// <summary>
    /// Direction flags laid out as a 3x3 grid with 05 as the block itself: 01 up-left, 02 up, 03
    /// up-right, 04 left, 06 right, 07 down-left, 08 down, 09 down-right, matching the vectors in
    /// ExpandRayCast.
    /// </summary>
    public bool expandRay01 = false;
    public bool expandRay02 = false;
    public bool expandRay03 = false;
    public bool expandRay04 = false;
    public bool expandRay06 = false;
    public bool expandRay07 = false;
    public bool expandRay08 = false;
    public bool expandRay09 = false;
    Transform child;

    void Awake()
    {
        Inst = this;
        // The child named "sprite" is what DoPlayScale scales, so the root transform keeps its
        // size.
        child = transform.Find("sprite");
    }

    public void ExpandRayCast()
    {
        // Precondition: Data.blockGroup holds at least one block, since its last entry is read
        // directly; nothing happens unless that entry's effect is "Expand".
        if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "Expand")
        {
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay01)
            {
                RaycastHit hit01;
                // Each ray starts at the block's position and reaches at most 140 units. It stores
                // only the first collider it meets, and a ray that hits nothing adds nothing.
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(-1f, 1f, 0), out hit01, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit01.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay02)
            {
                RaycastHit hit02;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(0f, 1f, 0), out hit02, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit02.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay03)
            {
                RaycastHit hit03;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(1, 1f, 0), out hit03, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit03.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay04)
            {
                RaycastHit hit04;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(-1f, 0f, 0), out hit04, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit04.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay06)
            {
                RaycastHit hit06;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(1f, 0f, 0), out hit06, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit06.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay07)
            {
                RaycastHit hit07;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(-1f, -1f, 0), out hit07, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit07.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay08)
            {
                RaycastHit hit08;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(0, -1f, 0), out hit08, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit08.collider.transform);
                }
            }
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandRay09)
            {
                RaycastHit hit09;
                if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(1f, -1f, 0), out hit09, 140))
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Add(hit09.collider.transform);
                }
            }

            // Every collected block gets DisConnectable cleared and its sprite grown from zero to
            // full size through its own DoPlayScale override.
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Count != 0)
            {
                for (int i = 0; i < Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Count; i++)
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock[i].GetComponent<BaseBlock>().DisConnectable = false;
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.zero, Vector3.one);
                }
            }
        }
    }

    /// <summary>
    /// Reverses ExpandRayCast for the newest group entry; it returns without acting on an empty
    /// group.
    /// </summary>
    public void BackClear()
    {
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "Expand")
        {
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Count != 0)
            {
                for (int i = 0; i < Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Count; i++)
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock[i].GetComponent<BaseBlock>().DisConnectable = true;
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.one, Vector3.zero);
                }
                // Emptying the list after the loop lets a later ExpandRayCast start from nothing.
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<ExpandBlock>().expandBlock.Clear();
            }
        }
    }

    // 方块扩大动画
    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        // Tweens the captured start value toward finish over 0.15 seconds and copies it to the
        // sprite child's localScale on each update. The tween is not stored, so it cannot be
        // killed from here.
        DOTween.To(() => start, x => start = x, finish, 0.15f)
            .OnUpdate(() => { child.localScale = start; });
    }
}
