/*
 * Fills a static lookup from level keys 1 to 80 to one integer per level when the object wakes.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelManager : MonoBehaviour
{

    /// <summary>
    /// Because it is static, the entries outlive this object and scene loads. Reading LevelNum[10]
    /// returns 27, while any key outside 1 to 80 throws KeyNotFoundException through the indexer.
    /// </summary>
    public static Dictionary<int, int> LevelNum = new Dictionary<int, int>();

    /// <summary>
    /// Dictionary.Add throws ArgumentException for a key already present. While the static map is
    /// filled, a second run of this Awake, from another LevelManager or a reloaded scene holding
    /// one, throws at key 1 and adds none of the rest.
    /// </summary>
    void Awake()
    {
        // Values do not rise steadily with the key; for example 10 maps to 27 while 11 maps to 9.
        LevelNum.Add(1, 4);
        LevelNum.Add(2, 7);
        LevelNum.Add(3, 10);
        LevelNum.Add(4, 12);
        LevelNum.Add(5, 12);
        LevelNum.Add(6, 13);
        LevelNum.Add(7, 14);
        LevelNum.Add(8, 15);
        LevelNum.Add(9, 16);
        LevelNum.Add(10, 27);
        LevelNum.Add(11, 9);
        LevelNum.Add(12, 14);
        LevelNum.Add(13, 16);
        LevelNum.Add(14, 16);
        LevelNum.Add(15, 17);
        LevelNum.Add(16, 18);
        LevelNum.Add(17, 19);
        LevelNum.Add(18, 19);
        LevelNum.Add(19, 21);
        LevelNum.Add(20, 32);
        LevelNum.Add(21, 8);
        LevelNum.Add(22, 13);
        LevelNum.Add(23, 16);
        LevelNum.Add(24, 22);
        LevelNum.Add(25, 22);
        LevelNum.Add(26, 26);
        LevelNum.Add(27, 26);
        LevelNum.Add(28, 26);
        LevelNum.Add(29, 26);
        LevelNum.Add(30, 26);
        LevelNum.Add(31, 6);
        LevelNum.Add(32, 17);
        LevelNum.Add(33, 22);
        LevelNum.Add(34, 25);
        LevelNum.Add(35, 25);
        LevelNum.Add(36, 30);
        LevelNum.Add(37, 29);
        LevelNum.Add(38, 29);
        LevelNum.Add(39, 32);
        LevelNum.Add(40, 29);
        LevelNum.Add(41, 9);
        LevelNum.Add(42, 18);
        LevelNum.Add(43, 24);
        LevelNum.Add(44, 29);
        LevelNum.Add(45, 29);
        LevelNum.Add(46, 34);
        LevelNum.Add(47, 35);
        LevelNum.Add(48, 34);
        LevelNum.Add(49, 34);
        LevelNum.Add(50, 34);
        LevelNum.Add(51, 9);
        LevelNum.Add(52, 12);
        LevelNum.Add(53, 18);
        LevelNum.Add(54, 30);
        LevelNum.Add(55, 34);
        LevelNum.Add(56, 34);
        LevelNum.Add(57, 33);
        LevelNum.Add(58, 33);
        LevelNum.Add(59, 32);
        LevelNum.Add(60, 32);
        LevelNum.Add(61, 5);
        LevelNum.Add(62, 9);
        LevelNum.Add(63, 36);
        LevelNum.Add(64, 34);
        LevelNum.Add(65, 33);
        LevelNum.Add(66, 39);
        LevelNum.Add(67, 39);
        LevelNum.Add(68, 39);
        LevelNum.Add(69, 39);
        LevelNum.Add(70, 39);
        LevelNum.Add(71, 10);
        LevelNum.Add(72, 24);
        LevelNum.Add(73, 35);
        LevelNum.Add(74, 43);
        LevelNum.Add(75, 51);
        LevelNum.Add(76, 43);
        LevelNum.Add(77, 43);
        LevelNum.Add(78, 49);
        LevelNum.Add(79, 65);
        LevelNum.Add(80, 54);
    }
}
