/*
 * These xUnit tests load the game scene, call GameManager methods directly and advance simulated
 * time with Engine.Run, then read labels, pools and the score. They cover the strike-streak
 * labels, the bonus slots, fever scoring, pattern choice by score band and black-hole rails. When
 * Engine.Run is given a callback, the tests use it as a stop condition: it is polled as time
 * advances and returning true ends the run early, before the time limit given.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void StreakLabelsRunOutAtNineteenAndTheBestStreakIsKept()
    {
        GameManager gameManager = GameScene.Load();
        var labels = new List<string>();
        // Twenty-one continues go two past the nineteen labels, so the last two show that the
        // final label repeats.
        for (int i = 0; i < 21; i++)
        {
            gameManager.StrikeContinue();
            labels.Add(gameManager.strikeLabel.text);
        }
        Assert.Equal(19, labels.Take(19).Distinct().Count());
        Assert.Equal(new[] { "STRIKE!!", "DOUBLE!!", "TURKEY!!" }, labels.Take(3));
        Assert.Equal("PERFECT GAME!!", labels[11]);
        Assert.Equal("Do not play this game, plz...", labels[18]);
        Assert.Equal(new[] { "No comment...", "No comment..." }, labels.Skip(19));
        // The best streak reads 21 and is shown with the label of its last step.
        Assert.Equal("21  (No comment...)", gameManager.bestBeggarInt.text);

        // Breaking the streak makes the next continue start again at "STRIKE!!", while bestBeggar
        // keeps 21.
        gameManager.StrikeBreak();
        gameManager.StrikeContinue();
        Assert.Equal("STRIKE!!", gameManager.strikeLabel.text);
        Assert.Equal(21, gameManager.bestBeggar);
    }

    [Fact]
    public void BonusSlotsPayShiftAndOnlyThreeOpenAndFeverPinsAddToTheScore()
    {
        GameManager gameManager = GameScene.Load();
        gameManager.StrikeCountBonusPlus();
        // After one bonus, a check with 100 opens only slot 0. The next two checks fill its first
        // and then its second label, and a check with 0 closes the slot and resets the label to
        // "?".
        gameManager.StrikeCountCheck(100);
        Assert.True(gameManager.strikePlusOn[0].activeSelf);
        Assert.False(gameManager.strikePlusOn[1].activeSelf);
        gameManager.StrikeCountCheck(30);
        Assert.Equal("+30", gameManager.strikePlusScoreLabel1[0].text);
        Assert.Equal("?", gameManager.strikePlusScoreLabel2[0].text);
        gameManager.StrikeCountCheck(50);
        Assert.Equal("+50", gameManager.strikePlusScoreLabel2[0].text);
        gameManager.StrikeCountCheck(0);
        Assert.False(gameManager.strikePlusOn[0].activeSelf);
        Assert.Equal("?", gameManager.strikePlusScoreLabel1[0].text);
        // The expected total of 200 is only credited after 0.06 s of simulated time.
        Engine.Run(0.06f);
        Assert.Equal(20 + 180, gameManager.tscore);

        for (int i = 0; i < 4; i++)
            gameManager.StrikeCountBonusPlus();
        gameManager.StrikeCountCheck(10);
        Assert.All(gameManager.strikePlusOn, slot => Assert.True(slot.activeSelf));
        Engine.Run(0.06f);
        Assert.Equal(20 + 180 + 30, gameManager.tscore);

        // Two fever counts show "20" and add 20 to the score. The label clears within the next two
        // seconds.
        gameManager.FeverCount();
        gameManager.FeverCount();
        Engine.Run(0.06f);
        Assert.Equal("20", gameManager.feverScoreLabel.text);
        Assert.Equal(20 + 180 + 30 + 20, gameManager.tscore);
        Engine.Run(2);
        Assert.Equal("", gameManager.feverScoreLabel.text);
    }

    [Fact]
    public void TheWorldShiftCountsTheFeverScoreOnce()
    {
        GameManager gameManager = Play.Launched();
        for (int i = 0; i < 20; i++)
            gameManager.FeverCount();
        // With the player placed near z 1995, the run stops on the first frame after the world
        // shift brings z below 1000. The score is recorded on the frame just before that.
        gameManager.player.position = new Vector3(0, 0.5f, 1995);
        int before = 0;
        Engine.Run(1, () =>
        {
            if (gameManager.player.position.z < 1000)
                return true;
            before = gameManager.tscore;
            return false;
        });
        Engine.Run(0.06f);
        // After the shift, the twenty fever counts must add exactly 20 once.
        Assert.Equal(before + 20, gameManager.tscore);
    }

    [Fact]
    public void PatternsAreChosenFromRangesThatRiseWithTheScore()
    {
        GameManager gameManager = GameScene.Load();
        GameObject rail = GameManager.railBoxPool[0];
        // Each tuple is (score, lowest pattern, highest pattern). For example, at 1500 points, 100
        // spawns must use patterns 3 through 5 and no others.
        var bands = new[] { (0, 0, 0), (500, 1, 2), (1500, 3, 5), (3000, 3, 8), (6000, 5, 11), (10000, 7, 14), (20000, 9, 14), (26000, 10, 15), (28000, 11, 16), (30000, 13, 17), (40000, 15, 17) };
        foreach (var (score, min, max) in bands)
        {
            gameManager.tscore = score;
            var used = new HashSet<int>();
            for (int trial = 0; trial < 100; trial++)
            {
                // Reactivating the rail makes it pick a pattern and switch on that pattern's coin
                // boxes.
                rail.SetActive(true);
                for (int pattern = 0; pattern < 18; pattern++)
                {
                    foreach (GameObject box in GameManager.coinBoxPool[pattern].Where(box => box.activeSelf))
                    {
                        used.Add(pattern);
                        // Switching the boxes off again means the next trial only finds boxes from
                        // its own spawn.
                        box.SetActive(false);
                    }
                }
                rail.SetActive(false);
            }
            Assert.Equal((min, max), (used.Min(), used.Max()));
        }
    }

    [Fact]
    public void BlackHoleRailsComePastAThousandPointsAndTheirPinBoxTurnsIntoASpring()
    {
        GameManager gameManager = Play.Launched();
        int holes = 0;
        bool sprung = false;
        Engine.Run(80, () =>
        {
            int now = GameManager.blackHoleRailBoxPool.Count(hole => hole.activeSelf);
            // Whenever more black-hole rails become active, the score must already be past 1000.
            if (now > holes)
                Assert.True(gameManager.tscore > 1000);
            holes = now;
            PinDestroyer destroyer = Object.FindObjectOfType<PinDestroyer>();
            // Latches true once a PinDestroyer shows its spring while a jump coin box is active.
            sprung |= destroyer != null && destroyer.spring.activeSelf && GameManager.jumpCoinBoxPool.Any(coins => coins.activeSelf);
            return gameManager.tscore > 1400;
        });
        Assert.True(sprung);
    }

    [Fact]
    public void BlackHoleRailsInARowEachGetTheirSpringAndAFeverClearsOneAhead()
    {
        GameManager gameManager = Play.Launched();
        // Black-hole rails come past 1000 points, long after the first pin box.
        Engine.Run(10, () => gameManager.Camera().firstCrush);
        // Places two black-hole rails in a row at the far end of the track.
        GameObject[] holes = BlackHolesAhead(2);
        var springs = new HashSet<SpringControl>();
        Engine.Run(10, () =>
        {
            // Collects distinct springs until the player passes the second hole. Two are expected,
            // the ball must survive, and none may remain afterwards.
            springs.UnionWith(GameObject.FindGameObjectsWithTag("RailBoxDestroyer").Select(spring => spring.GetComponent<SpringControl>()));
            return gameManager.player.position.z > holes[1].transform.position.z;
        });
        Assert.Equal(2, springs.Count);
        Assert.False(gameManager.Ball().die);
        Assert.Empty(GameObject.FindGameObjectsWithTag("RailBoxDestroyer"));

        for (int i = 0; i < 4; i++)
            Play.Bowl(gameManager, 10);
        // After four strikes, the next hole ahead is marked. The fifth strike's fever rail must
        // deactivate it.
        GameObject ahead = BlackHolesAhead(1)[0];
        Play.Bowl(gameManager, 10);
        Engine.Run(3, () => gameManager.Ball().feverRail.activeSelf);
        Assert.False(ahead.activeSelf);
    }

    /// <summary>
    /// Turns the farthest rails ahead into black-hole rails, as RailMaker places them past 1000 points.
    /// </summary>
    static GameObject[] BlackHolesAhead(int count)
    {
        // The farthest rails are paired by index with free holes. This needs at least count active
        // rails and count inactive holes.
        GameObject[] rails = GameObject.FindGameObjectsWithTag("RailBox").OrderBy(rail => rail.transform.position.z).TakeLast(count).ToArray();
        GameObject[] holes = GameManager.blackHoleRailBoxPool.Where(hole => !hole.activeSelf).Take(count).ToArray();
        for (int i = 0; i < count; i++)
        {
            rails[i].SetActive(false);
            holes[i].transform.position = rails[i].transform.position;
            holes[i].SetActive(true);
        }
        return holes;
    }
}
