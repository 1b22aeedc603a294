/*
 * Static state the game scripts share: current and highest level, the win flag, and the path's
 * blocks and lines, which ConnectCheck grows and shrinks together.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data
{
    public static int currentID;
    public static int highLevel;
    public static int Levelvalue;
    public static bool isWin;
    public static bool PlayBGMusic;
    public static int connectLength;
    //连线中的方块，起始方块在前
    public static List<Transform> blockGroup = new List<Transform>();
    //每一步的连线
    public static List<GameObject> lineGroup = new List<GameObject>();
    public static List<Transform> aroundNum = new List<Transform>();
}
