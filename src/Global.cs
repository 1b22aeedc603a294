/*
 * Keeps one persistent object that fixes the frame rate at 60, loads the scene for Data.currentID
 * and clears the static per-level state shared by the block, line and sound classes.
 */
using UnityEngine;

public class Global : MonoBehaviour
{
    public static Global Inst;


    void Awake()
    {
        Inst = this;
        Application.targetFrameRate = 60;
        DontDestroyOnLoad(gameObject);
    }

    public void LoadLevelScene()
    {
        Application.LoadLevel(Data.currentID);
        MainUI.Inst.setUp.GetComponent<Collider>().enabled = true;
    }

    public void ResetLevel()
    {
        Data.isWin = false;
        StartBlock.isdown = false;
        ConnectCheck.AllKey.Clear();
        SoundManager.volume = 1;
        SoundManager.pitch = 1;
        SoundManager.Inst.first = false;
        SoundManager.Inst.orders.Clear();
        Data.blockGroup.Clear();
        Data.lineGroup.Clear();
    }
}
