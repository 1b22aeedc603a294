/*
 * Checks each special block kind on small hand-built levels with the start block at (0,0). Each
 * level is driven with Play's press, move, release and wait commands, then checked through the
 * path, sprite names, child scales and DisConnectable flags. Level hands its builder to
 * Play.Start, which installs it as Application.sceneBuilder, and the static check field keeps the
 * ConnectCheck that builder made. The direction theory instead fills Data.blockGroup by hand and
 * calls EnterBlock and ExitBlock directly.
 */
using UnityEngine;
using Xunit;

public class BlockTests
{
    /// <summary>
    /// Reassigned by every Level call; the builders use their parameter c, which is this same
    /// object.
    /// </summary>
    static ConnectCheck check;

    // A level as a scene holds it: the start block at (0,0), then the blocks the test adds.
    static void Level(System.Action<ConnectCheck> blocks, int highest = 0)
    {
        // The saved level is always 10, so Data.currentID starts at 10 here; a highest of 0 leaves
        // higtLevel unwritten.
        Play.Start(n =>
        {
            check = Host.NewLevel();
            Host.AddBlock<StartBlock>(check, 0, 0);
            blocks(check);
        }, 10, highest);
        // Waits the same 8 seconds the other tests allow before their first input.
        Play.Do("wait 8");
    }

    /// <summary>
    /// Reads the scale of a named child: the assertions treat zero as hidden or shrunk and one as
    /// fully shown; BiggerBlock cells keep theirs under "scale".
    /// </summary>
    static Vector3 Scale(Component block, string child = "sprite")
    {
        return block.transform.Find(child).localScale;
    }

    [Fact]
    public void DirectionBlockIsEnteredAndLeftOnlyAlongItsArrowWithTips()
    {
        Level(c =>
        {
            // Fills a 3×3 grid at (i%3*90, i/3*90): i=1 gives (90,0) and i=8 gives (180,180), so
            // the direction block, i=4, sits in the centre at (90,90), pointing Right.
            for (int i = 1; i < 9; i++)
            {
                BaseBlock block = i == 4 ? Host.AddBlock<DirectionBlock>(c, 90, 90) : Host.AddBlock<NormalBlock>(c, i % 3 * 90, i / 3 * 90);
                block.type = i == 4 ? "Right" : "Normal";
                block.effect = i == 4 ? "Direction" : "";
            }
        });
        // Reaching the centre from (90,180) means travelling downward against the arrow, so that
        // step is refused and the path stops at (90,180).
        Play.Do("press 0 0", "move 0 90", "move 0 180", "move 90 180", "move 90 90");
        Assert.Equal("(0,0) (0,90) (0,180) (90,180)", Play.Path());
        // Entering from (0,90) moves right along the arrow and is accepted, but turning down to
        // (90,180) is refused.
        Play.Do("release", "press 0 0", "move 0 90", "move 90 90", "move 90 180");
        Assert.Equal("(0,0) (0,90) (90,90)", Play.Path());
        // While the path ends on the direction block, the neighbour along the arrow shows
        // "correct" and the two off-arrow neighbours show "error".
        Assert.Equal("correct", Play.Sprite(Play.Block(180, 90)).spriteName);
        Assert.Equal("error", Play.Sprite(Play.Block(90, 180)).spriteName);
        Assert.Equal("error", Play.Sprite(Play.Block(90, 0)).spriteName);
        // The first pass steps back to (0,90), dropping the direction block (2 left); the second
        // re-enters it and continues right to (180,90), giving 4; either way the tips reset to
        // "block".
        foreach (string leave in new[] { "move 0 90", "move 180 90" })
        {
            Play.Do("move 90 90", leave);
            Assert.Equal(leave == "move 0 90" ? 2 : 4, Data.blockGroup.Count);
            Assert.Equal("block", Play.Sprite(Play.Block(180, 90)).spriteName);
            Assert.Equal("block", Play.Sprite(Play.Block(90, 180)).spriteName);
            Assert.Equal("block", Play.Sprite(Play.Block(90, 0)).spriteName);
        }
    }

    [Theory]
    [InlineData("Up", 0, 1, 0, 1)]
    [InlineData("Down_left", 0, 1, -1, 0)]
    [InlineData("Down_right", 0, 1, 1, 0)]
    [InlineData("Down", 0, -1, 0, -1)]
    [InlineData("Up_left", 0, -1, -1, 0)]
    [InlineData("Up_right", 0, -1, 1, 0)]
    [InlineData("Left", -1, 0, -1, 0)]
    [InlineData("Right_down", -1, 0, 0, -1)]
    [InlineData("Right_up", -1, 0, 0, 1)]
    [InlineData("Right", 1, 0, 1, 0)]
    [InlineData("Left_down", 1, 0, 0, -1)]
    [InlineData("Left_up", 1, 0, 0, 1)]
    public void EachDirectionTypeHasOneWayInAndOneWayOut(string type, int inX, int inY, int outX, int outY)
    {
        Level(c =>
        {
            Host.AddBlock<DirectionBlock>(c, 180, 180).type = type;
            // k runs -2, -1, 1, 2, skipping 0, so a plus of normal blocks two cells deep surrounds
            // the direction block without covering it.
            for (int k = -2; k <= 2; k += k == -1 ? 2 : 1)
            {
                Host.AddBlock<NormalBlock>(c, 180 + k * 90, 180);
                Host.AddBlock<NormalBlock>(c, 180, 180 + k * 90);
            }
        });
        Transform direction = Play.Block(180, 180).transform;
        foreach (Vector2 move in new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) })
        {
            Data.blockGroup.Clear();
            // For move (1,0) the path is (0,180), (90,180), so the next step into (180,180)
            // travels in direction move.
            Data.blockGroup.Add(Play.Block(180 - 180 * move.x, 180 - 180 * move.y).transform);
            Data.blockGroup.Add(Play.Block(180 - 90 * move.x, 180 - 90 * move.y).transform);
            // Entry must pass exactly when the travel direction equals the row's in vector.
            Assert.Equal(move.x == inX && move.y == inY, DirectionBlock.Inst.EnterBlock(direction));
            // The direction block is added even when entry failed, so exit is tested on its own:
            // continuing straight, e.g. to (270,180) for move (1,0), must pass only when move
            // equals the out vector.
            Data.blockGroup.Add(direction);
            Assert.Equal(move.x == outX && move.y == outY, DirectionBlock.Inst.ExitBlock(Play.Block(180 + 90 * move.x, 180 + 90 * move.y).transform));
        }
    }

    [Fact]
    public void LockOpensOnlyWithEveryKeyInThePath()
    {
        BaseBlock lockBlock = null;
        Level(c =>
        {
            // Two keys at (0,90) and (90,90); the lock at (90,0) starts refused, with its own
            // "LockBlock" sprite.
            Host.AddBlock<KeyBlock>(c, 0, 90).type = "Key";
            Host.AddBlock<KeyBlock>(c, 90, 90).type = "Key";
            lockBlock = Host.AddBlock<LockBlock>(c, 90, 0);
            lockBlock.type = "Lock";
            lockBlock.DisConnectable = true;
            Play.Sprite(lockBlock).spriteName = "LockBlock";
        });
        // Stepping straight onto the lock is refused, leaving only the start block; the lock stays
        // at scale zero.
        Play.Do("press 0 0", "move 90 0", "move 0 0", "wait 0.5");
        Assert.Equal("(0,0)", Play.Path());
        Assert.Equal(Vector3.zero, Scale(lockBlock));
        // With both keys in the path the lock turns to "unlock" at full scale and can be entered.
        Play.Do("move 0 90", "move 90 90", "wait 0.5");
        Assert.Equal("unlock", Play.Sprite(lockBlock).spriteName);
        Assert.Equal(Vector3.one, Scale(lockBlock));
        Play.Do("move 90 0");
        Assert.Equal("(0,0) (0,90) (90,90) (90,0)", Play.Path());
        // Stepping back past the second key locks it again, so the final step to (90,0) is
        // refused.
        Play.Do("move 90 90", "move 0 90", "move 0 0", "move 90 0");
        Assert.Equal("LockBlock", Play.Sprite(lockBlock).spriteName);
        Assert.Equal("(0,0)", Play.Path());
    }

    [Fact]
    public void BiggerBlockCellTakesThePathAndShutsItsOtherCells()
    {
        BiggerBlock first = null;
        BiggerBlock second = null;
        Level(c =>
        {
            // Both cells list both transforms in colliderGroup, so entering either affects the
            // pair.
            first = Host.AddBlock<BiggerBlock>(c, 90, 0, "scale");
            second = Host.AddBlock<BiggerBlock>(c, 180, 0, "scale");
            foreach (BiggerBlock cell in new[] { first, second })
            {
                cell.effect = "Bigger";
                cell.colliderGroup.AddRange(new[] { first.transform, second.transform });
            }
        });
        // After entering the first cell, its scale child shrinks to zero, the second cell's is
        // deactivated and marked refused, so the step to (180,0) fails; stepping back reopens it.
        Play.Do("press 0 0", "move 90 0", "wait 0.5", "move 180 0");
        Assert.Equal("(0,0) (90,0)", Play.Path());
        Assert.Equal(Vector3.zero, Scale(first, "scale"));
        Assert.False(second.transform.Find("scale").gameObject.activeInHierarchy);
        Assert.True(second.DisConnectable);
        Play.Do("move 0 0");
        Assert.False(second.DisConnectable);
    }

    [Fact]
    public void ExpandBlockRevealsTheHiddenBlockUntilSteppedBack()
    {
        BaseBlock hidden = null;
        Level(c =>
        {
            // The hidden block at (180,0) starts refused, with its sprite at scale zero.
            ExpandBlock expand = Host.AddBlock<ExpandBlock>(c, 90, 0);
            expand.effect = "Expand";
            expand.expandRay06 = true;
            hidden = Host.AddBlock<NormalBlock>(c, 180, 0);
            hidden.DisConnectable = true;
            Play.Sprite(hidden).transform.localScale = Vector3.zero;
        });
        // Entering the expand block makes the hidden block connectable at full scale; stepping
        // back hides and refuses it again.
        Play.Do("press 0 0", "move 90 0", "wait 0.5");
        Assert.False(hidden.DisConnectable);
        Assert.Equal(Vector3.one, Scale(hidden));
        Play.Do("move 0 0", "wait 0.5");
        Assert.True(hidden.DisConnectable);
        Assert.Equal(Vector3.zero, Scale(hidden));
    }

    [Fact]
    public void DeleteSideBlockShutsTheBlockOnItsSideUntilSteppedBack()
    {
        BaseBlock side = null;
        Level(c =>
        {
            // With right set, the block at (180,0) is the one shut while the delete block is in
            // the path.
            DeleteSideBlock delete = Host.AddBlock<DeleteSideBlock>(c, 90, 0);
            delete.effect = "DeleteSide";
            delete.right = true;
            side = Host.AddBlock<NormalBlock>(c, 180, 0);
        });
        Play.Do("press 0 0", "move 90 0", "wait 0.5", "move 180 0");
        Assert.Equal("(0,0) (90,0)", Play.Path());
        Assert.True(side.DisConnectable);
        Assert.Equal(Vector3.zero, Scale(side));
        Play.Do("move 0 0", "wait 0.5");
        Assert.False(side.DisConnectable);
        Assert.Equal(Vector3.one, Scale(side));
    }

    [Fact]
    public void AroundBlockShrinksWhileAllItsNeighboursAreInThePath()
    {
        Level(c =>
        {
            // (90,0) is the only block orthogonally beside the around block at (90,90), so
            // entering it puts every neighbour in the path.
            Host.AddBlock<NormalBlock>(c, 90, 0);
            Host.AddBlock<AroundBlock>(c, 90, 90).DisConnectable = true;
        }, 11);
        // The second pass goes through settings and the right arrow to level 11, allowed by
        // highest 11, and checks the same layout again there.
        for (int level = 10; level <= 11; level++)
        {
            Assert.Equal(level, Data.currentID);
            Play.Do("press 0 0", "move 90 0", "wait 0.5");
            Assert.Equal(Vector3.zero, Scale(Play.Block(90, 90)));
            Play.Do("move 0 0", "wait 0.5");
            Assert.Equal(Vector3.one, Scale(Play.Block(90, 90)));
            Play.Do("release", "click setUp", "click rightBtn", "wait 1");
        }
    }
}
