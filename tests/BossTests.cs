/*
 * Plays the game through Game's helpers and checks the boss phases: Run starts it, Travel and Do's
 * wait commands move time on, and Do's set commands write a field on a named object. The first
 * test follows boss1 from its arrival to the move onto map 2; the second follows the two bosses of
 * map 4 to the win.
 */
using UnityEngine;
using Xunit;

public class BossTests : Game
{
    [Fact]
    public void BossComesAfterTheMapAndItsDeathLeadsThroughTheCave()
    {
        Run();
        Travel(110);
        Assert.Equal(GameController.GameState.boss, GameController.gs);
        Assert.False(Active("boss1"));
        Travel(3);
        Assert.True(Active("boss1"));
        Assert.Contains("bossName: bossNameSp0", Show());
        Assert.True(Active("bouderhealthBoss"));
        Assert.False(Active("bouderProgress"));
        Do("set boss1 BossController.health 25", "wait 0.1");
        Assert.Equal(0.25f, Gc.healthBossFill.fillAmount);
        Do("set boss1 BossController.health 0", "wait 0.1");
        Assert.Empty(Gc.listBos);
        Assert.True(Hero.NextMap);
        Travel(15);
        Assert.Equal(2, Hero.currentMap);
        Assert.True(Gc.bgs[1].activeSelf && !Gc.bgs[0].activeSelf);
        Assert.Contains("displayMission: missSp1", Show());
        Assert.Equal(GameController.GameState.playnormal, GameController.gs);
    }

    [Fact]
    public void MapFourBarFollowsTheBossesLeftAndBothDeathsWin()
    {
        Run();
        Do("set hero PlayerController.currentMap 4", "wait 565");
        Assert.True(Active("boss4") && Active("boss5"));
        Assert.Equal(1f, Gc.healthBossFill.fillAmount);
        Do("set boss4 BossController.health 0", "wait 0.1");
        // Assert.Equal compares these floats exactly, so the expected value is the same float
        // division, about 0.545.
        Assert.Equal(120f / 220, Gc.healthBossFill.fillAmount);
        Do("set boss5 BossController.health 0", "wait 1.1");
        Assert.True(Active("WinPanel"));
        Assert.Equal(GameController.GameState.win, GameController.gs);
    }
}
