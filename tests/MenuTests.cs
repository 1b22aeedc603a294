/*
 * Covers the start-block hint, the settings panel, the sound switch and the level arrows, driven
 * by clicks on buttons named in Host.buttons and by timed waits. The sliders show a level divided
 * by 80: level 1 is 0.0125, level 4 is 0.05 and level 80 is 1.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StartBlockHintsWithRingsUntilFirstPressed()
    {
        Play.Start();
        // Times add up from boot: no hint at 8.4 s, the first tip and ring by 8.6 s, a ring wider
        // than 57 by 9.6 s, still present at 11.5 s, gone by 12.1 s, and a second tip by 13.6 s.
        Play.Do("wait 8.4");
        Transform start = ConnectCheck.Inst.blocks[0];
        Assert.Equal(0, Play.Count("tip"));
        Assert.Null(start.Find("ring"));
        Play.Do("wait 0.2");
        Assert.Equal(1, Play.Count("tip"));
        Assert.NotNull(start.Find("ring"));
        Play.Do("wait 1");
        Assert.True(start.Find("ring").GetComponent<UIWidget>().width > 57);
        Play.Do("wait 1.9");
        Assert.NotNull(start.Find("ring"));
        Play.Do("wait 0.6");
        Assert.Null(start.Find("ring"));
        Play.Do("wait 1.5");
        Assert.Equal(2, Play.Count("tip"));
        // After the first press, no ring reappears and no tip sounds for 10 seconds.
        Play.Do("press 0 0", "wait 10");
        Assert.Null(start.Find("ring"));
        Assert.Equal(2, Play.Count("tip"));
    }

    [Fact]
    public void SettingsMenuOpensOnceTheLevelIsLoadedAndCloses()
    {
        Play.Start(highest: 4);
        // A click one second in is ignored; only the click after 8 seconds opens the panel, hence
        // a single "button" sound.
        Play.Do("wait 1", "click setUp");
        Assert.False(MainUI.Inst.funcGroup.activeInHierarchy);
        Play.Do("wait 7", "click setUp");
        Assert.Equal(1, Play.Count("button"));
        Assert.False(Host.buttons["setUp"].activeInHierarchy);
        Assert.True(MainUI.Inst.funcGroup.activeInHierarchy);
        Assert.Equal(0.0125f, MainUI.Inst.currentLevel.value);
        Assert.Equal(0.05f, MainUI.Inst.highLevel.value);
        Play.Do("click closeBtn");
        Assert.False(MainUI.Inst.funcGroup.activeInHierarchy);
        Assert.True(Host.buttons["setUp"].activeInHierarchy);
    }

    [Fact]
    public void SoundSwitchMutesMusicThenAllThenNothing()
    {
        Play.Start();
        // The first switch mutes only the music: no new "music" lines in 25 seconds, while the
        // press still plays "start".
        Play.Do("wait 8", "click setUp", "click voice");
        Assert.Equal("voice02", Host.buttons["voice"].GetComponent<UISprite>().spriteName);
        int music = Play.Count("music");
        Play.Do("wait 25", "press 0 0", "release");
        Assert.Equal(music, Play.Count("music"));
        Assert.Equal(1, Play.Count("start"));
        // The second switch silences everything, so the output stays identical even through the
        // third click.
        Play.Do("click voice");
        string before = Play.output.ToString();
        Play.Do("wait 25", "press 0 0", "release", "click voice");
        Assert.Equal(before, Play.output.ToString());
        Assert.Equal("voice01", Host.buttons["voice"].GetComponent<UISprite>().spriteName);
        // The third switch restores both music and the start sound.
        Play.Do("wait 20", "press 0 0");
        Assert.Equal(music + 1, Play.Count("music"));
        Assert.Equal(2, Play.Count("start"));
    }

    [Fact]
    public void ArrowsChangeLevelUpToTheHighestAndSaveIt()
    {
        Play.Start(highest: 3);
        // With only three levels open, left from level 1 stays at 1 instead of wrapping.
        Play.Do("wait 8", "click setUp", "click leftBtn", "wait 1");
        Assert.Equal(1, Data.currentID);
        // Two quick clicks move only one level, to 2, which is saved, with the panel left open and
        // every block at full scale.
        Play.Do("click rightBtn", "click rightBtn", "wait 1");
        Assert.Equal(2, Data.currentID);
        Assert.Contains("save=2", File.ReadAllLines(PlayerPrefs.path));
        Assert.True(MainUI.isOpen);
        Assert.All(ConnectCheck.Inst.blocks, b => Assert.Equal(Vector3.one, b.localScale));
        // Right from level 3 stays at 3, the highest open.
        Play.Do("click rightBtn", "wait 1", "click rightBtn", "wait 1");
        Assert.Equal(3, Data.currentID);
        Play.Do("click leftBtn", "wait 1", "press 0 0", "move 90 0");
        Assert.Equal(2, Data.currentID);
        Assert.Equal("(0,0) (90,0)", Play.Path());
    }

    [Fact]
    public void ArrowsWrapBetweenTheFirstAndLastLevelOnceAllAreOpen()
    {
        // Once all 80 are open, left from 1 wraps to 80 and right from 80 wraps back to 1.
        Play.Start(highest: 80);
        Play.Do("wait 8", "click setUp", "click leftBtn", "wait 1");
        Assert.Equal(80, Data.currentID);
        Assert.Equal(1f, MainUI.Inst.currentLevel.value);
        Play.Do("click rightBtn", "wait 1");
        Assert.Equal(1, Data.currentID);
    }

    [Fact]
    public void TenTestTapsOnLevelTwoOpenAllLevels()
    {
        Play.Start(save: 2, highest: 2);
        // With highest 2, right from level 2 stays at 2.
        Play.Do("wait 8", "click setUp", "click rightBtn", "wait 1");
        Assert.Equal(2, Data.currentID);
        // Nine taps change nothing; the tenth opens all 80, shown once the panel is reopened.
        Play.Do(Enumerable.Repeat("click testbtn", 9).ToArray());
        Assert.Equal(2, Data.highLevel);
        Play.Do("click testbtn", "click closeBtn", "click setUp");
        Assert.Equal(80, Data.highLevel);
        Assert.Equal(1f, MainUI.Inst.highLevel.value);
        Play.Do("click rightBtn", "wait 1");
        Assert.Equal(3, Data.currentID);
    }
}
