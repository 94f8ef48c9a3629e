/*
 * Covers hazards, death and revival, enemy shots, a boss's minion, the poison gun's beasts, coins,
 * track placement and the saw's path during a run. Each test starts with Run and sends contacts
 * through "hit", sometimes with a ground's name as the second word. Random seeds fix what the
 * track spawns. FillAlpha reads the hero's flash value from his renderer's property block; the
 * damage test expects it at 1 just after a hit and back at 0 later.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
    static float FillAlpha()
    {
        var block = new MaterialPropertyBlock();
        Hero.sa.GetComponent<MeshRenderer>().GetPropertyBlock(block);
        return block.GetFloat(Shader.PropertyToID("_FillAlpha"));
    }

    [Fact]
    public void HazardsHurtShieldBlocksAndDeathShowsTheResults()
    {
        Random.InitState(5);
        Run();
        // The splash enemy takes a point and disappears. 0.7 s later the trap takes another, so
        // health goes from 5 to 3.
        Do("hit splashenemy");
        Assert.False(Active("splashenemy"));
        Do("wait 0.7", "hit speartrap");
        Assert.Equal(3, Hero.health);
        Assert.Contains("sound: soundhit", output);
        Assert.Equal(1, FillAlpha());
        Do("wait 0.7");
        Assert.Equal(0, FillAlpha());
        // Roll 5 gives power 3 for 8 s. During that time the saw, the track and a bomb leave
        // health at 3.
        LuckyBox(5);
        Do("wait 2.1", "hit saw", "hit track1", "hit boom(Clone)");
        Assert.Equal(3, Hero.health);
        // Once the power has ended, three hits take the last 3 points. The death animation plays
        // for 1 s before the hero is hidden and the results are shown.
        Do("wait 8", "hit saw", "hit saw", "hit speartrap", "wait 0.1");
        Assert.Contains(Show(), line => line.StartsWith("hero: ") && line.Contains("animation chet"));
        Assert.True(Hero.gameObject.activeSelf);
        Do("wait 1");
        Assert.False(Hero.gameObject.activeSelf);
        Assert.Contains("scoreTextResult: " + Gc.score, Show());
        Assert.Contains(output, line => line.StartsWith("panels: ") && line.Contains("ResultPanel, ResultPanel/newscore"));
        // A first score is also the best, so it is saved under bestscore.
        Assert.Equal(Gc.score, PlayerPrefs.GetInt("bestscore"));
        Assert.Equal(GameController.GameState.gameover, GameController.gs);
    }

    [Fact]
    public void PlayerThreeRevivesOnceAtHalfHealth()
    {
        Run("player3");
        // He dies while a lucky box's 2 s banner is up.
        LuckyBox(0);
        // Four saw hits kill him. After 1.1 s he is hidden, but no result panel appears.
        Do("hit saw", "hit saw", "hit saw", "hit saw", "wait 1.1");
        Assert.False(Hero.gameObject.activeSelf);
        Assert.False(Active("ResultPanel"));
        // 2 s later he is back with 2 health and reborn counts 1.
        Do("wait 2");
        Assert.True(Hero.gameObject.activeSelf);
        Assert.Equal(2, Hero.health);
        Assert.Equal(1, Gc.reborn);
        // A hit after the revival takes one point, and nothing restores it over the next 2 s.
        Do("hit saw", "wait 0.5");
        Assert.Equal(1, Hero.health);
        Do("wait 2");
        Assert.Equal(1, Hero.health);
        // Two more hits kill him for good, since the revival is already spent, and the results
        // appear.
        Do("hit saw", "hit saw", "wait 1.1");
        Assert.True(Active("ResultPanel"));
    }

    [Fact]
    public void EnemyShotsHurtAndExplode()
    {
        Run();
        Do("spawn bulletEnemy5");
        GameObject bullet = GameObject.Find("bulletEnemy5(Clone)");
        float x = bullet.transform.position.x;
        // The shot moves left toward the hero.
        Do("wait 0.5");
        Assert.True(bullet.transform.position.x < x);
        // The hit takes one point, disables the shot and leaves an explosion with its sound.
        Do("hit bulletEnemy5(Clone)");
        Assert.Equal(4, Hero.health);
        Assert.False(bullet.activeSelf);
        Assert.True(Active("exploJetpack(Clone)"));
        Assert.Contains("sound: soundexplo", output);
        // SetPosToMove with 0 and p2 aims the rocket at the hero's p2 point. By 2 s it has arrived
        // and endPos is set.
        Do("spawn rocket", "click RocketBattleRobo.SetPosToMove 0 p2", "wait 2");
        var rocket = Object.FindObjectsOfType<RocketBattleRobo>().Single();
        Assert.True(rocket.endPos);
        Assert.Equal(Hero.p2, rocket.posToMove);
        // The top ground does not stop a rocket aimed at p2. It holds 0.2 left of p2 and 0.5 below
        // it, and the middle ground ends it.
        Do("wait 1", "hit rocket(Clone) GroundTop");
        Assert.True(rocket.gameObject.activeSelf);
        Assert.True(Vector2.Distance(rocket.transform.position, new Vector2(Hero.p2.position.x - 0.2f, Hero.p2.position.y - 0.5f)) < 0.01f);
        // Beside the running hero, on his lane.
        Assert.Equal(Hero.transform.position.x - 0.2f, rocket.transform.position.x, 3);
        Do("hit rocket(Clone) GroundMid");
        Assert.False(rocket.gameObject.activeSelf);
        // A fresh rocket that hits the hero takes one point, from 4 to 3.
        Do("spawn rocket", "hit rocket(Clone)");
        Assert.Equal(3, Hero.health);
    }

    [Fact]
    public void MiniAlienCrawlsWhileABossLives()
    {
        Run();
        // Travel runs for 113 s and enters each track piece on the way. That reaches the stretch
        // where boss1 exists, which the set command below needs.
        Travel(113);
        Do("spawn miniPoisionAlien");
        GameObject alien = GameObject.Find("miniPoisionAlien(Clone)");
        Do("hit miniPoisionAlien(Clone) GroundMid");
        float x = alien.transform.position.x;
        Do("wait 0.5");
        // Once grounded, the alien crawls 1 unit left every 0.5 s.
        Assert.Equal(x - 1, alien.transform.position.x, 3);
        // With the boss's health at 0, the alien is removed with its down effect.
        Do("set boss1 BossController.health 0", "wait 0.1");
        Assert.False(alien.activeSelf);
        Assert.True(Active("poisionbeastdownEffect(Clone)"));
    }

    [Fact]
    public void PoisonBeastsLaunchInTurnLandOnTheirGroundAndWalk()
    {
        // Owning gun 4 at level 1 lets the run switch to it and fire.
        PlayerPrefs.SetString("listgun", "1@4");
        PlayerPrefs.SetInt("poisongunlv", 1);
        Run();
        Do("tap ChangeGun", "tap Splash", "wait 0.1");
        var beasts = Object.FindObjectsOfType<Poisionbeast>();
        Assert.Equal(3, beasts.Length);
        Assert.True(Vector2.Distance(Hero.gunPos[1].position, beasts[2].transform.position) < 0.1f);
        // Only the first beast is shown; the others wait their turn at the gun.
        Assert.True(beasts[0].anim.gameObject.activeSelf && !beasts[2].anim.gameObject.activeSelf);
        Assert.Equal("GroundMid", beasts[0].nameGround);
        // A beast lands only on the ground it names. GroundTop leaves it falling, while GroundMid
        // makes it kinematic and starts its walk.
        Do("wait 0.4", "hit poisionbeast(Clone) GroundTop");
        Assert.False(beasts[0].rid.isKinematic);
        Do("hit poisionbeast(Clone) GroundMid");
        Assert.True(beasts[0].rid.isKinematic);
        Assert.Equal("poisionbeast", beasts[0].anim.state);
        Assert.True(Active("poisionbeastdownEffect(Clone)"));
        float x = beasts[0].transform.position.x;
        Do("wait 0.5");
        // On the ground it walks 4 units right every 0.5 s.
        Assert.Equal(x + 4, beasts[0].transform.position.x, 3);
    }

    [Fact]
    public void CoinsFlingAndFlyToAMagnet()
    {
        Run();
        Do("spawn goldPrefab");
        var coin = Object.FindObjectsOfType<goldPrefab>().Single();
        // Each row is the coin's index, the count and the horizontal speed. For 3 coins the speeds
        // are 0, 1, -1; for 5 coins they are 0, 2, -2 for indexes 0, 2, 3. The upward speed is
        // always 2.
        foreach ((int temp, int total, float vx) in new[] { (0, 3, 0f), (1, 3, 1f), (2, 3, -1f), (2, 5, 2f), (3, 5, -2f), (0, 5, 0f) })
        {
            coin.setXY(temp, total);
            // Disabling and enabling the coin applies the speed set by setXY.
            coin.gameObject.SetActive(false);
            coin.gameObject.SetActive(true);
            Assert.Equal(new Vector2(vx, 2), coin.rid.velocity);
        }
        Do("hit goldPrefab(Clone) GroundMid", "wait 0.3", "hit goldPrefab(Clone) GroundMid");
        // Roll 0 gives power 1. The coin then turns into a trigger and reaches the hero within 3
        // s.
        LuckyBox(0);
        Do("wait 0.1");
        Assert.True(coin.box.isTrigger);
        Do("wait 3");
        Assert.True(Vector2.Distance(coin.transform.position, Hero.transform.position) < 0.1f);
        Do("hit goldPrefab(Clone)");
        Assert.False(coin.gameObject.activeSelf);
        // Picking it up adds one gold to the save.
        Assert.Equal(1001, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void TrackPlacesTheNextPieceWithBombsAndDropsWhatIsBehind()
    {
        Random.InitState(5);
        Run();
        Transform enemy = GameObject.Find("enemy1(Clone)").transform;
        // The enemy stands at the x of a type-1 spawn marker that reports it has spawned.
        Assert.Contains(Object.FindObjectsOfType<SpawnEnemy>(), m => m.type == 1 && m.spawned && m.transform.position.x == enemy.position.x);
        Do("hit track1");
        SetPosMap next = Object.FindObjectsOfType<SetPosMap>().Single(p => p.name != "track1");
        // show prints the position to one decimal, so the next piece is placed at x 20.
        Assert.Contains("object: " + next.name + " (20.0, 0.0)", Show());
        Vector3 bomb = next.bomPos[0].position;
        // A bomb sits 0.5 above the piece's first bomb point.
        Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "boom(Clone)" && t.position == new Vector3(bomb.x, bomb.y + 0.5f, 0));
        // 11 s later the passed piece is dropped and the new one stays.
        Do("wait 11");
        Assert.False(Active("track1"));
        Assert.True(next.gameObject.activeSelf);
        // A piece with no ways, and none chosen before, places nothing.
        next.Ways.Clear();
        Do("hit " + next.name);
        // Dispose checks this too, but asserting here ties any throw to this last hit.
        Assert.Empty(Engine.exceptions);
    }

    [Fact]
    public void SawGoesToAnEndAndTurnsBack()
    {
        Run();
        var saw = Object.FindObjectsOfType<SawController>().Single();
        float y = saw.transform.position.y, dy = 0;
        int turns = 0;
        // 600 steps of 0.02 s watch the saw for 12 s. Its x stays on the first point's x, and its
        // y stays between the two points.
        for (int i = 0; i < 600; i++)
        {
            Do("wait 0.02");
            Assert.Equal(saw.position[0].position.x, saw.transform.position.x);
            Assert.InRange(saw.transform.position.y, saw.position[1].position.y, saw.position[0].position.y);
            float step = saw.transform.position.y - y;
            // A turn is a step whose sign is opposite to the last nonzero step. Zero steps keep
            // the previous direction.
            turns += step * dy < 0 ? 1 : 0;
            dy = step == 0 ? dy : step;
            y = saw.transform.position.y;
        }
        Assert.True(turns >= 2);
    }
}
