/*
 * Builds the player's path through a level: AddBlock takes the touched block and either steps
 * back, refuses it, or appends it to Data.blockGroup with a line from the previous block, then
 * lets each special block type whose static Inst is set react. When the path holds as many blocks
 * as LevelManager.LevelNum gives for the current level, Win may raise the saved highest level and
 * a second later opens the level-select prefab. BackBlock and ResetInfo undo from the tail, and
 * PlayStartAnim grows the blocks ring by ring out from the start block.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class ConnectCheck : MonoBehaviour
{
    public static ConnectCheck Inst;
    public static List<Transform> AllKey = new List<Transform>();
    public static Transform Lock;
    public static bool isMouseUp;
    public int connectKeyNum;
    public string lastColor;
    public bool isReturn;
    //关卡的所有方块，起始方块在前
    public List<Transform> blocks = new List<Transform>();
    //连线预制体
    public GameObject line;
    //方块间距
    float blockSpace = 90;

    void Awake()
    {
        // The newest instance wins; each built level makes its own.
        Inst = this;
    }

    public void AddBlock(Transform hit)
    {
        // Touching the block before the tail steps back: with A, B, C in the path, touching B
        // removes C and its line.
        if (Data.blockGroup.Count >= 2 && hit == Data.blockGroup[Data.blockGroup.Count - 2])
        {
            BackBlock();
            SoundManager.Inst.RemoveBlock();
            return;
        }
        BaseBlock block = hit.GetComponent<BaseBlock>();
        // Once a path has begun, a block already in it or marked DisConnectable is refused, after
        // a LockBlock, if any, has checked it; for the first block this test is skipped.
        if (Data.blockGroup.Count >= 1 && (block.isConnected || block.DisConnectable))
        {
            if (LockBlock.Inst != null)
            {
                LockBlock.Inst.LockCheck(hit);
            }
            return;
        }
        // Either DirectionBlock check returning false refuses the block.
        if (DirectionBlock.Inst != null && (!DirectionBlock.Inst.EnterBlock(hit) || !DirectionBlock.Inst.ExitBlock(hit)))
        {
            return;
        }
        // The flag is set before the effect checks below run, and BackBlock clears it again.
        block.isConnected = true;
        Data.blockGroup.Add(hit);
        if (Data.blockGroup.Count >= 2)
        {
            AddLine();
        }
        SoundManager.Inst.AddBlock();
        if (DirectionBlock.Inst != null)
        {
            DirectionBlock.Inst.ClearTipBlock();
            DirectionBlock.Inst.AroundTips();
        }
        if (KeyBlock.Inst != null)
        {
            KeyBlock.Inst.KeyCheck();
        }
        if (BiggerBlock.Inst != null)
        {
            BiggerBlock.Inst.ConnectCheck();
        }
        if (ExpandBlock.Inst != null)
        {
            ExpandBlock.Inst.ExpandRayCast();
        }
        if (DeleteSideBlock.Inst != null)
        {
            DeleteSideBlock.Inst.RaySide();
        }
        if (AroundBlock.Inst != null)
        {
            AroundBlock.Inst.AroundCheck();
        }
        // Host builds exactly LevelNum blocks for a level, so reaching the count means every block
        // is in the path.
        if (Data.blockGroup.Count == LevelManager.LevelNum[Data.currentID])
        {
            Win();
        }
    }

    // 从上一个方块画线到新方块
    void AddLine()
    {
        Transform before = Data.blockGroup[Data.blockGroup.Count - 2];
        GameObject obj = Tools.AddChild(Instantiate(line), before);
        LineManager manager = obj.transform.Find("line").GetComponent<LineManager>();
        manager.KillTween();
        // One line per step after the first block, so lineGroup stays one shorter than a non-empty
        // blockGroup.
        Data.lineGroup.Add(obj);
        Data.connectLength = (int)Tools.GetDis(before, Data.blockGroup[Data.blockGroup.Count - 1]);
        manager.ResetValue();
        // Exactly 0 or 180 degrees picks right or left; any other step goes up or down by the sign
        // of Tools.GetDot.
        float angle = Tools.GetAngle(Data.blockGroup, "right");
        if (angle == 0)
        {
            manager.RightDirection();
        }
        else if (angle == 180)
        {
            manager.LeftDirection();
        }
        else if (Tools.GetDot(Data.blockGroup, "up") > 0)
        {
            manager.UpDirection();
        }
        else
        {
            manager.DownDirection();
        }
    }

    // 回退：队尾方块还在时清除它的效果，再去掉它和它的连线
    void BackBlock()
    {
        if (DirectionBlock.Inst != null)
        {
            DirectionBlock.Inst.BackClear();
        }
        if (KeyBlock.Inst != null)
        {
            KeyBlock.Inst.BackClear();
        }
        if (BiggerBlock.Inst != null)
        {
            BiggerBlock.Inst.BackClear();
        }
        if (ExpandBlock.Inst != null)
        {
            ExpandBlock.Inst.BackClear();
        }
        if (DeleteSideBlock.Inst != null)
        {
            DeleteSideBlock.Inst.BackClear();
        }
        if (AroundBlock.Inst != null)
        {
            AroundBlock.Inst.BackClear();
        }
        Data.blockGroup[Data.blockGroup.Count - 1].GetComponent<BaseBlock>().isConnected = false;
        // The guard covers a path of one block, which has no line yet.
        if (Data.lineGroup.Count >= 1)
        {
            Destroy(Data.lineGroup[Data.lineGroup.Count - 1]);
            Data.lineGroup.RemoveAt(Data.lineGroup.Count - 1);
        }
        Data.blockGroup.RemoveAt(Data.blockGroup.Count - 1);
    }

    public void ResetInfo()
    {
        // One PutUp sound per block removed until the path is empty; an empty path only clears
        // isMouseUp.
        while (Data.blockGroup.Count >= 1)
        {
            SoundManager.Inst.PutUp();
            BackBlock();
        }
        isMouseUp = false;
    }

    void Win()
    {
        Data.isWin = true;
        SoundManager.Inst.PlayWin();
        // Only winning the highest unlocked level raises it, up to 80, so replaying an earlier
        // level leaves it unchanged.
        if (Data.currentID == Data.highLevel && Data.highLevel < 80)
        {
            Data.highLevel++;
            PlayerPrefs.SetInt("higtLevel", Data.highLevel);
            PlayerPrefs.Save();
        }
        StartCoroutine(NextLevel());
    }

    IEnumerator NextLevel()
    {
        yield return new WaitForSeconds(1f);
        GameObject tmpObj = Instantiate(Resources.Load("Prefabs/SelectLevel")) as GameObject;
        tmpObj.GetComponent<SelectLevel>().loadDirection = true;
    }

    // 方块从起始方块起一圈一圈出现
    public void PlayStartAnim()
    {
        for (int i = 0; i < blocks.Count; i++)
        {
            // order is the ring number, distance from the start block over 90, truncated;
            // ShowBlock waits order / 10 seconds, so rings appear 0.1 s apart, and each block
            // starts a flop sound with the same order.
            float order = (int)(Tools.GetDis(blocks[0], blocks[i]) / blockSpace);
            StartCoroutine(ShowBlock(blocks[i], order));
            StartCoroutine(SoundManager.Inst.DoPlayFlop(order));
        }
        for (int i = 0; i < Data.aroundNum.Count; i++)
        {
            // Every block in Data.aroundNum casts its rays once the wave is scheduled.
            Data.aroundNum[i].GetComponent<AroundBlock>().AroundRayCast();
        }
    }

    IEnumerator ShowBlock(Transform block, float order)
    {
        yield return new WaitForSeconds(order / 10);
        Vector3 start = Vector3.zero;
        // A local vector goes from zero to one over 0.2 s and is copied into localScale on each
        // update.
        DOTween.To(() => start, x => start = x, Vector3.one, 0.2f)
        .OnUpdate(() => { block.localScale = start; });
    }
}
