/*
 * Enforces a travel direction for chain blocks based on their type string, and marks which
 * neighbours the chain may continue to. EnterBlock tests a move onto a block against that block's
 * type, and ExitBlock tests the move away from the newest chain block against its type; both use
 * an angle and a dot value from Tools. AroundTips and AroundRay cast rays from the newest chain
 * block and store the neighbours as correct or error tips. ClearTipBlock or BackClear reset those
 * tips and empty both lists.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections.Generic;
public class DirectionBlock : BaseBlock
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static DirectionBlock Inst;
    //正确提示的物体与错误的物体集合
    private List<Transform> correctBlock = new List<Transform>();
    private List<Transform> errorBlock = new List<Transform>();
    private Tween tween;
    private Transform child;

    void Awake()
    {
        Inst = this;
        child = transform.Find("sprite");//获得子物体
    }
    //进入方块的数据
    public bool EnterBlock(Transform hit)
    {
        // With an empty chain, and for any type not listed below, the move is allowed.
        if (Data.blockGroup.Count >= 1)
        {
            // Only two readings matter: angle is compared by exact float equality with 0, 90 or
            // 180, and the sign of dot splits the 90 case in two. A value such as 89.9 matches no
            // test, so the move is refused for listed types.
            float angle = Tools.GetAngleToHit(Data.blockGroup, hit, "right");
            float dot = Tools.GetDotToHit(Data.blockGroup, hit, "up");
            //方向不对
            switch (hit.GetComponent<BaseBlock>().type)
            {
                // A single-direction type uses its own test. A compound type is entered under the
                // test of the direction opposite its first word, so Down_left uses the Up test
                // (angle 90, dot > 0) and Right_up uses the Left test (angle 180).
                case "Up":
                    //情况1
                    if (angle == 90 && dot > 0)
                    {
                        return true;
                    }
                    return false;
                case "Down_left":
                    //情况1                
                    if (angle == 90 && dot > 0)
                    {
                        return true;
                    }
                    return false;
                case "Down_right":
                    //情况1
                    if (angle == 90 && dot > 0)
                    {
                        return true;
                    }
                    return false;
                case "Down":
                    //情况1
                    if (angle == 90 && dot < 0)
                    {
                        return true;
                    }
                    return false;
                case "Up_left":
                    //情况1
                    if (angle == 90 && dot < 0)
                    {
                        return true;
                    }
                    return false;
                case "Up_right":
                    //情况1
                    if (angle == 90 && dot < 0)
                    {
                        return true;
                    }
                    return false;
                case "Left":
                    //情况1
                    if (angle == 180)
                    {
                        return true;
                    }
                    return false;
                case "Right_down":
                    //情况1
                    if (angle == 180)
                    {
                        return true;
                    }
                    return false;
                case "Right_up":
                    //情况1
                    if (angle == 180)
                    {
                        return true;
                    }
                    return false;
                case "Right":
                    //情况1
                    if (angle == 0)
                    {
                        return true;
                    }
                    return false;
                case "Left_down":
                    //情况1
                    if (angle == 0)
                    {
                        return true;
                    }
                    return false;
                case "Left_up":
                    //情况1
                    if (angle == 0)
                    {
                        return true;
                    }
                    return false;
            }
        }
        return true;
    }
    //退出方块的数据
    public bool ExitBlock(Transform hit)
    {
        if (Data.blockGroup.Count >= 1)
        {
            float angle = Tools.GetAngleToHit(Data.blockGroup, hit, "right");
            float dot = Tools.GetDotToHit(Data.blockGroup, hit, "up");
            //方向不对
            switch (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().type)
            {
                case "Up":
                    //情况1
                    if (angle == 90 && dot > 0)
                    {
                        return true;
                    }
                    return false;
                case "Left_up":
                    //情况1                
                    if (angle == 90 && dot > 0)
                    {
                        return true;
                    }
                    return false;
                case "Right_up":
                    //情况1
                    if (angle == 90 && dot > 0)
                    {
                        return true;
                    }
                    return false;
                case "Down":
                    //情况1
                    if (angle == 90 && dot < 0)
                    {
                        return true;
                    }
                    return false;
                case "Left_down":
                    //情况1
                    if (angle == 90 && dot < 0)
                    {
                        return true;
                    }
                    return false;
                case "Right_down":
                    //情况1
                    if (angle == 90 && dot < 0)
                    {
                        return true;
                    }
                    return false;
                case "Left":
                    //情况1
                    if (angle == 180)
                    {
                        return true;
                    }
                    return false;
                case "Down_left":
                    //情况1
                    if (angle == 180)
                    {
                        return true;
                    }
                    return false;
                case "Up_left":
                    //情况1
                    if (angle == 180)
                    {
                        return true;
                    }
                    return false;
                case "Right":
                    //情况1
                    if (angle == 0)
                    {
                        return true;
                    }
                    return false;
                case "Down_right":
                    //情况1
                    if (angle == 0)
                    {
                        return true;
                    }
                    return false;
                case "Up_right":
                    //情况1
                    if (angle == 0)
                    {
                        return true;
                    }
                    return false;
            }
        }
        // With an empty chain or an unlisted type, leaving is permitted.
        return true;
    }


    //射线检测
    public void AroundTips()
    {
        //射线计算，如果检测到的不在集合里面  就添加进去
        if (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "Direction")
        {
            // The first argument is the allowed exit direction, and the other two are marked
            // wrong. The direction named by the first word of a compound type, or opposite a
            // single type, is not cast at all. Example: Down_left casts left as correct, casts up
            // and right as errors, and skips down.
            switch (Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().type)
            {
                case "Up":
                    AroundRay(Vector3.up, Vector3.left, Vector3.right);
                    break;
                case "Down_left":
                    AroundRay(Vector3.left, Vector3.up, Vector3.right);
                    break;
                case "Down_right":
                    AroundRay(Vector3.right, Vector3.left, Vector3.up);
                    break;
                case "Down":
                    AroundRay(Vector3.down, Vector3.left, Vector3.right);
                    break;
                case "Up_left":
                    AroundRay(Vector3.left, Vector3.right, Vector3.down);
                    break;
                case "Up_right":
                    AroundRay(Vector3.right, Vector3.left, Vector3.down);
                    break;
                case "Left":
                    AroundRay(Vector3.left, Vector3.up, Vector3.down);
                    break;
                case "Right_down":
                    AroundRay(Vector3.down, Vector3.left, Vector3.up);
                    break;
                case "Right_up":
                    AroundRay(Vector3.up, Vector3.left, Vector3.down);
                    break;
                case "Right":
                    AroundRay(Vector3.right, Vector3.up, Vector3.down);
                    break;
                case "Left_down":
                    AroundRay(Vector3.down, Vector3.up, Vector3.right);
                    break;
                case "Left_up":
                    AroundRay(Vector3.up, Vector3.right, Vector3.down);
                    break;
            }
        }
    }
    /// <summary>
    /// correct, error1 and error2 are world directions for three rays cast from the newest chain
    /// block.
    /// </summary>
    public void AroundRay(Vector3 correct, Vector3 error1, Vector3 error2)
    {
        RaycastHit hit;
        // Each ray reaches 140 units, and hits already in the chain are ignored, so a chained
        // block never becomes a tip.
        if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, correct, out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
        {
            correctBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, error1, out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
        {
            errorBlock.Add(hit.collider.transform);
        }
        if (Physics.Raycast(Data.blockGroup[Data.blockGroup.Count - 1].transform.position, error2, out hit, 140) && !Data.blockGroup.Contains(hit.collider.transform))
        {
            errorBlock.Add(hit.collider.transform);
        }
        // Only the first correct entry is animated, with the "correct" sprite name, while every
        // error entry gets "error". The lists are not cleared here and keep growing until
        // ClearTipBlock or BackClear empties them.
        if (correctBlock.Count != 0)
        {
            correctBlock[0].GetComponent<BaseBlock>().DoPlaySpriteScale(Vector3.zero, Vector3.one, "correct");
        }
        for (int i = 0; i < errorBlock.Count; i++)
        {
            errorBlock[i].GetComponent<BaseBlock>().DoPlaySpriteScale(Vector3.zero, Vector3.one, "error");
        }
    }


    public void ClearTipBlock()
    {
        // Looks at the second-newest chain block, so it acts once another block has been added
        // after a Direction block; at least two blocks are required.
        if (Data.blockGroup.Count >= 2 && Data.blockGroup[Data.blockGroup.Count - 2].GetComponent<BaseBlock>().effect == "Direction")
        {
            if (correctBlock.Count != 0)
            {
                // The correct tip's sprite name is set straight back to "block" without a tween,
                // unlike the error tips below.
                correctBlock[0].Find("sprite").GetComponent<UISprite>().spriteName = "block";
            }
            for (int i = 0; i < errorBlock.Count; i++)
            {
                errorBlock[i].GetComponent<BaseBlock>().DoPlaySpriteScale(Vector3.zero, Vector3.one, "block");
            }
            correctBlock.Clear();
            errorBlock.Clear();
        }
    }
    //回退清除提示
    public void BackClear()
    {
        // Looks at the newest block instead of the second-newest. It resets the correct tip
        // through DoPlaySpriteScale too, then empties both lists.
        if (Data.blockGroup.Count >= 1 && Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().effect == "Direction")
        {
            if (correctBlock.Count != 0)
            {
                correctBlock[0].GetComponent<BaseBlock>().DoPlaySpriteScale(Vector3.zero, Vector3.one, "block");
            }
            for (int i = 0; i < errorBlock.Count; i++)
            {
                errorBlock[i].GetComponent<BaseBlock>().DoPlaySpriteScale(Vector3.zero, Vector3.one, "block");
            }
            correctBlock.Clear();
            errorBlock.Clear();
        }
    }


    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        // Tweens the captured start value over 0.15 s with the default ease and copies it into the
        // "sprite" child's local scale on each update.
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
