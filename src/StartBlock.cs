/*
 * Drives the chain's starting block. Until it is first pressed it repeats a sound and ring hint. A
 * press adds it to ConnectCheck, and a release marks the mouse up and resets ConnectCheck.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class StartBlock : BaseBlock
{
    public GameObject spread;


    bool isFirst;
    public static bool isdown;
    GameObject ring01 = null;
    GameObject ring02 = null;
    Transform child;

    void Awake()
    {
        // Started by name so that StopCoroutine("DoStartAnim") in FuncStart can stop it.
        StartCoroutine("DoStartAnim");
        child = transform.Find("sprite");
        UIEventListener.Get(gameObject).onPress = FuncStart;
    }

    void FuncStart(GameObject go, bool isPress)
    {
        // Presses and releases are ignored after a win or once ConnectCheck.isMouseUp is set.
        if (!Data.isWin && !ConnectCheck.isMouseUp)
        {
            if (isPress)
            {
                isFirst = true;
                isdown = isPress;
                StopCoroutine("DoStartAnim");
                if (ring01 != null)
                {
                    Destroy(ring01);
                }
                if (ring02 != null)
                {
                    Destroy(ring02);
                }
                ConnectCheck.Inst.AddBlock(transform);
            }
            else
            {
                isdown = isPress;
                ConnectCheck.Inst.lastColor = "Blue";
                ConnectCheck.isMouseUp = true;
                ConnectCheck.Inst.ResetInfo();
            }
        }
    }

    IEnumerator DoStartAnim()
    {
        yield return new WaitForSeconds(3.5f);
        // After a 3.5 second delay, each pass plays the tip and spawns two rings one second apart,
        // then waits four more. The hint therefore repeats every five seconds until the first
        // press.
        while (!isFirst)
        {
            SoundManager.Inst.StartBlockTip();
            ring01 = Tools.AddChild(Instantiate(spread), transform);
            yield return new WaitForSeconds(1f);
            ring02 = Tools.AddChild(Instantiate(spread), transform);
            yield return new WaitForSeconds(4f);
        }
    }

    // 方块扩大动画
    public override void DoPlayScale(Vector3 start, Vector3 finish)
    {
        DOTween.To(() => start, x => start = x, finish, 0.15f)
       .OnUpdate(() => { child.localScale = start; });
    }
}
