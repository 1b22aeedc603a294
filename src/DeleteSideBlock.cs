/*
 * Lets a chain block with the "DeleteSide" effect knock out its neighbours. RaySide casts rays
 * from the newest block in Data.blockGroup along the directions whose flags are set, and stores
 * the hits in that block's sideObj. It then marks those hits DisConnectable and shrinks their
 * sprites. BackClear undoes this for the newest block and empties its sideObj. Both methods act on
 * the DeleteSideBlock component of the newest chain block, not on the instance they are called on.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
public class DeleteSideBlock : BaseBlock
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static DeleteSideBlock Inst;
    private Transform child;
    /// <summary>
    /// Each flag enables one ray direction in RaySide; left_up, for instance, casts along (-1, 1,
    /// 0).
    /// </summary>
    public bool left;
    public bool right;
    public bool up;
    public bool down;
    public bool left_up;
    public bool left_down;
    public bool right_up;
    public bool right_down;
    //邻居
    public List<Transform> sideObj = new List<Transform>();
    void Awake()
    {
        Inst = this;
        child = transform.Find("sprite");//获得子物体
    }

    public void RaySide()
    {

        // There is no count check here, so Data.blockGroup must hold at least one block or the
        // index throws. When the effect is "DeleteSide", the newest block must also carry a
        // DeleteSideBlock component.
        if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "DeleteSide")
        {
            RaycastHit hit;
            // Each ray reaches 140 units, and only a hit not already in the chain is stored.
            // Example: with only right and up set, a right ray hitting a free block and an up ray
            // hitting a chained block leave sideObj with one entry.
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().right && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(1, 0, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().left && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(-1, 0, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().up && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(0, 1, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().down && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(0, -1, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().left_up && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(-1, 1, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().left_down && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(-1, -1, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().right_up && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(1, 1, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().right_down && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, new Vector3(1, -1, 0), out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            // Each collected neighbour is locked with DisConnectable and its sprite is tweened
            // from one to zero.
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Count != 0)
            {
                for (int i = 0; i < Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Count; i++)
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj[i].GetComponent<BaseBlock>().DisConnectable = true;
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.one, Vector3.zero);
                }
            }
        }

    }

    public void BackClear()
    {
        // Unlike RaySide, this checks for an empty chain first. It restores DisConnectable, grows
        // each sprite back, then clears sideObj so a later RaySide starts from an empty list.
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "DeleteSide")
        {
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Count != 0)
            {
                for (int i = 0; i < Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Count; i++)
                {
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj[i].GetComponent<BaseBlock>().DisConnectable = false;
                    Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj[i].GetComponent<BaseBlock>().DoPlayScale(Vector3.zero, Vector3.one);
                }
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Clear();
            }

        }
    }

    /// <summary>
    /// Tweens the "sprite" child's scale over 0.15 s with the default ease; the captured start
    /// parameter holds the tweened value.
    /// </summary>
    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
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
