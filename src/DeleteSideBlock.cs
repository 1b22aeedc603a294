using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
public class DeleteSideBlock : BaseBlock
{
    public static DeleteSideBlock Inst;
    private Transform child;
    /// <summary>
    /// Set per tile. Each flag that is on adds one ray in RaySide, four straight and four diagonal.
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

    /// <summary>
    /// Reads the direction flags and stores hits on the DeleteSideBlock of the path's last tile,
    /// not on this instance, so any instance can run it. Assumes the path is non-empty and that
    /// every tile with effect DeleteSide carries this component.
    /// </summary>
    public void RaySide()
    {

        if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "DeleteSide")
        {
            RaycastHit hit;
            Vector3 v3 = new Vector3(1, 0, 0);
            // Each enabled direction casts up to 140 units and takes only the nearest collider. A
            // tile already in the path is skipped rather than looked past, so nothing behind it is
            // taken.
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().right && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v3, out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit.collider.transform);
            }

            RaycastHit hit1;
            Vector3 v31 = new Vector3(-1, 0, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().left && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v31, out hit1, 140) && !Data.blockGroup.Contains(hit1.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit1.collider.transform);
            }

            RaycastHit hit2;
            Vector3 v32 = new Vector3(0, 1, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().up && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v32, out hit2, 140) && !Data.blockGroup.Contains(hit2.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit2.collider.transform);
            }

            RaycastHit hit3;
            Vector3 v33 = new Vector3(0, -1, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().down && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v33, out hit3, 140) && !Data.blockGroup.Contains(hit3.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit3.collider.transform);
            }

            RaycastHit hit4;
            Vector3 v34 = new Vector3(-1, 1, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().left_up && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v34, out hit4, 140) && !Data.blockGroup.Contains(hit4.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit4.collider.transform);
            }

            RaycastHit hit5;
            Vector3 v35 = new Vector3(-1, -1, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().left_down && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v35, out hit5, 140) && !Data.blockGroup.Contains(hit5.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit5.collider.transform);
            }

            RaycastHit hit6;
            Vector3 v36 = new Vector3(1, 1, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().right_up && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v36, out hit6, 140) && !Data.blockGroup.Contains(hit6.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit6.collider.transform);
            }

            RaycastHit hit7;
            Vector3 v37 = new Vector3(1, -1, 0);
            if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().right_down && Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, v37, out hit7, 140) && !Data.blockGroup.Contains(hit7.collider.transform))
            {
                Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<DeleteSideBlock>().sideObj.Add(hit7.collider.transform);
            }

            // Hit tiles are marked unconnectable and shrunk. BackClear undoes both for the same
            // list.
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

    /// <summary>
    /// Undoes RaySide for the path end: it re-enables and regrows each recorded tile, then empties
    /// the list so a later RaySide starts fresh. It must run while the DeleteSide tile is still the
    /// path end, or nothing is restored.
    /// </summary>
    public void BackClear()
    {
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
    /// Scales only the sprite child, over 0.15s, from a captured copy of start.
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
