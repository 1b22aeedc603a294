/*
 * Exercises the game's built-in levels with no custom builder: loading from the save, drawing and
 * undoing a path, letting go, winning and moving to the next level, and refused blocks. Sounds are
 * counted from the console lines Play captures, and saved values are read back from the temporary
 * PlayerPrefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void StartLoadsTheSavedLevelPlaysMusicAndShowsTheBlocks()
    {
        // Level 3 is loaded from the save and has ten blocks, all at full scale after 8 seconds.
        Play.Start(save: 3, highest: 5);
        Play.Do("wait 8");
        Assert.Equal(3, Data.currentID);
        Assert.Equal(5, Data.highLevel);
        Assert.Equal(1, Play.Count("music"));
        Assert.Equal(10, ConnectCheck.Inst.blocks.Count);
        Assert.All(ConnectCheck.Inst.blocks, b => Assert.Equal(Vector3.one, b.localScale));
    }

    [Fact]
    public void DrawingAddsNeighboursWithLinesAndRisingPitch()
    {
        Play.Start();
        Play.Do("wait 8", "press 0 0", "move 90 0");
        // Taken after the first step so that the second step's pitch change can be seen.
        float pitch = SoundManager.Inst.sound.pitch;
        Play.Do("move 90 90", "wait 0.5");
        Assert.Equal("(0,0) (90,0) (90,90)", Play.Path());
        Assert.Equal(2, Data.lineGroup.Count);
        // The first line spans one horizontal step (width 90), the second one vertical step
        // (height 90).
        Assert.Equal(90, Data.lineGroup[0].transform.Find("line").GetComponent<UIWidget>().width);
        Assert.Equal(90, Data.lineGroup[1].transform.Find("line").GetComponent<UIWidget>().height);
        Assert.NotEqual(pitch, SoundManager.Inst.sound.pitch);
    }

    [Fact]
    public void MovingBackRemovesTheLastBlockAndItsLine()
    {
        Play.Start();
        Play.Do("wait 8", "press 0 0", "move 90 0", "move 90 90", "move 90 0");
        Assert.Equal("(0,0) (90,0)", Play.Path());
        Assert.Single(Data.lineGroup);
        Assert.False(Play.Block(90, 90).isConnected);
        // Moving back onto the previous block undoes one step and plays a single "remove" sound.
        Assert.Equal(1, Play.Count("remove"));
    }

    [Fact]
    public void LettingGoClearsThePathAndANewPressStartsAgain()
    {
        Play.Start();
        Play.Do("wait 8", "press 0 0", "move 90 0", "move 90 90", "release");
        Assert.Empty(Data.blockGroup);
        Assert.Empty(Data.lineGroup);
        Assert.DoesNotContain(ConnectCheck.Inst.blocks, b => b.GetComponent<BaseBlock>().isConnected);
        Play.Do("press 0 0", "move 90 0");
        Assert.Equal("(0,0) (90,0)", Play.Path());
    }

    [Fact]
    public void FinishingALevelWinsSavesAndOpensTheNext()
    {
        Play.Start();
        // These four moves finish level 1: higtLevel is written at once, while the switch to level
        // 2 (seven blocks) and its save only happen within the next 2 seconds.
        Play.Do("wait 8", "press 0 0", "move 90 0", "move 90 90", "move 0 90");
        Assert.True(Data.isWin);
        Assert.Equal(1, Play.Count("win"));
        Assert.Contains("higtLevel=2", File.ReadAllLines(PlayerPrefs.path));
        Play.Do("wait 2");
        Assert.Equal(2, Data.currentID);
        Assert.False(Data.isWin);
        Assert.Equal(7, ConnectCheck.Inst.blocks.Count);
        Assert.Contains("save=2", File.ReadAllLines(PlayerPrefs.path));
    }

    [Fact]
    public void WinningTheLastLevelKeepsTheHighestAndOpensTheFirst()
    {
        Play.Start(save: 80, highest: 80);
        Play.Do("wait 8", "press 0 0");
        // Skip(1) drops the start block already pressed and visits the rest in list order, which
        // must form a connectable path for the win.
        Play.Do(ConnectCheck.Inst.blocks.Skip(1).Select(b => "move " + b.position.x + " " + b.position.y).ToArray());
        Assert.True(Data.isWin);
        Play.Do("wait 2");
        Assert.Equal(80, Data.highLevel);
        Assert.Equal(1, Data.currentID);
    }

    [Fact]
    public void BlocksInThePathOrDisconnectableAreRefused()
    {
        Play.Start(save: 2);
        Play.Do("wait 8");
        // Both the revisit of (0,0) and the step to the refused (0,180) fail, leaving four blocks
        // joined by three lines.
        Play.Block(0, 180).DisConnectable = true;
        Play.Do("press 0 0", "move 90 0", "move 90 90", "move 0 90", "move 0 0", "move 0 180");
        Assert.Equal("(0,0) (90,0) (90,90) (0,90)", Play.Path());
        Assert.Equal(3, Data.lineGroup.Count);
    }
}
