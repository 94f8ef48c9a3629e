/*
 * Plays through the play scene and checks the first-run tutorial, each character's stats, score
 * and distance, lane swipes by touch and mouse, combos, enemy waves and the pause menu. Most tests
 * begin with Run, which marks the tutorial as seen and waits until play is on. The first test
 * skips Run so that it sees the tutorial. Input is sent either through host commands such as swipe
 * and key, or through Input and Engine.Frame, so that a touch or mouse press can begin in one
 * frame and end in the next.
 */
using UnityEngine;
using Xunit;

public class RunTests : Game
{
    [Fact]
    public void FirstRunShowsTheTutorialThenPlayStarts()
    {
        // Stepping 0.02 s at a time stops on the first frame in which the play scene is loaded.
        Do("click MenuController.Play", "wait 4.9");
        while (Engine.sceneName == "menu")
        {
            Do("wait 0.02");
        }
        // Before the scene's Start the play lines wait.
        Assert.DoesNotContain(Show(), line => line.StartsWith("state:"));
        Do("wait 0.1");
        Assert.Equal(5, Hero.health);
        // Index 2 is the middle lane, at p2's height.
        Assert.Equal(2, Hero.indexPos);
        Assert.Equal(Gc.p2.position.y, Hero.transform.position.y);
        Assert.True(Active("tut1") && !Active("displayMission"));
        Do("wait 1");
        Assert.Equal(GameController.GameState.begin, GameController.gs);
        // Three NextTut clicks finish the tutorial pages, start play and save tut as 1.
        Do("click GameController.NextTut", "click GameController.NextTut", "click GameController.NextTut", "wait 0.1");
        Assert.Equal(GameController.GameState.playnormal, GameController.gs);
        Assert.Equal(1, PlayerPrefs.GetInt("tut"));
        Assert.True(Active("displayMission") && !Active("huongdan"));
    }

    [Fact]
    public void CharactersGetTheirHealthAndPlayerFourMoreAmmo()
    {
        Run("player4");
        Assert.Equal(GameController.GameState.playnormal, GameController.gs);
        Assert.Equal(7, Hero.totalHealth);
        Assert.Equal(15, Hero.numberBulletShotGun);
        Assert.Equal(75, Hero.numberBulletAssaultGun);
        // 7.5 and 2.5 round to the even number.
        Assert.Equal(23, Hero.numberBulletPosionGun);
        Assert.Equal(7, Hero.numberGrenade);
        // Replaying from the pause panel reloads the scene with the same character.
        Do("click GameController.BtnInPause 2", "wait 0.3");
        Assert.Equal(7, Hero.totalHealth);
        // After the saved name is switched to player2, the replay gives base shotgun ammo of 10,
        // and a spear trap leaves him at 4 - 0.8 = 3.2.
        PlayerPrefs.SetString("playername", "player2");
        Do("click GameController.BtnInPause 2", "wait 0.3", "hit speartrap");
        Assert.Equal(4 - 0.8f, Hero.health, 4);
        Assert.Equal(10, Hero.numberBulletShotGun);
    }

    [Fact]
    public void RunningTicksDistanceScoreAndProgress()
    {
        Run();
        float offset = Scrolling.current.GetComponent<Renderer>().material.mainTextureOffset.x;
        Do("wait 2.2");
        // About 10 points come in the first 2.2 s. The progress bar is the score out of 500.
        Assert.InRange(Gc.score, 9, 11);
        Assert.Equal(Gc.score / 500f, Gc.progressFill1.fillAmount);
        Assert.True(Scrolling.current.GetComponent<Renderer>().material.mainTextureOffset.x > offset);
        Assert.Contains("scoreText: " + Gc.score, Show());
        Do("wait 66");
        int score = Gc.score;
        // After 66 s more, 0.22 s adds exactly 2 points, a faster rate than at the start.
        Do("wait 0.22");
        Assert.Equal(score + 2, Gc.score);
    }

    [Fact]
    public void SwipesChangeLaneOneAtATime()
    {
        Run();
        // Up raises the lane index, which stops at 3 with the hero at p1's height. Down lowers it,
        // which stops at 1 at p3's height.
        Do("swipe up", "wait 0.2");
        Assert.Equal(3, Hero.indexPos);
        Assert.Equal(Hero.p1.position.y, Hero.transform.position.y);
        Assert.Contains("sound: soundlanding", output);
        Do("swipe up", "wait 0.2");
        Assert.Equal(3, Hero.indexPos);
        Do("swipe down", "wait 0.2", "swipe down", "wait 0.2", "swipe down", "wait 0.2");
        Assert.Equal(1, Hero.indexPos);
        Assert.Equal(Hero.p3.position.y, Hero.transform.position.y);
        // A touch the system cancels frees the left half for the next swipe.
        Input.Touch(2, new Vector2(10, 10), TouchPhase.Began);
        Engine.Frame();
        Input.Touch(2, new Vector2(10, 10), TouchPhase.Canceled);
        Do("wait 0.02", "swipe up", "wait 0.2");
        Assert.Equal(2, Hero.indexPos);
    }

    [Fact]
    public void WebGLSwipesWithTheMouseWithinThirtyDegreesOfVertical()
    {
        Run();
        // "platform webgl" moves swiping to the mouse, and the host's swipe command still changes
        // lanes.
        Do("platform webgl", "swipe up", "wait 0.2");
        Assert.Equal(3, Hero.indexPos);
        // 45 degrees off vertical: no lane change.
        Input.Mouse(new Vector3(100, 100, 0), true);
        Engine.Frame();
        Input.Mouse(new Vector3(300, -100, 0), false);
        Do("wait 0.2");
        Assert.Equal(3, Hero.indexPos);
        // The right half of the screen is not for swiping.
        Input.Mouse(new Vector3(Screen.width - 10, 600, 0), true);
        Engine.Frame();
        Input.Mouse(new Vector3(Screen.width - 10, 100, 0), false);
        Do("wait 0.2");
        Assert.Equal(3, Hero.indexPos);
    }

    [Fact]
    public void ComboMultipliesWithinThreeSeconds()
    {
        Run();
        int score = Gc.score;
        // Within the window each score is multiplied by the running combo: 10, 20, then 30.
        Do("click GameController.AddScore 10", "click GameController.AddScore 10", "click GameController.AddScore 10");
        Assert.Equal(score + 10 + 20 + 30, Gc.score);
        Assert.Contains("comboText: COMBO: X3", Show());
        // A gap of 2.9 s keeps the chain going, so the next score makes the combo 4.
        Do("wait 2.9", "click GameController.AddScore 1");
        Assert.Equal(4, Gc.combo);
        // After 3.1 s with no score the combo text goes, and 10 again adds just 10.
        Do("wait 3.1");
        Assert.False(Active("comboText"));
        score = Gc.score;
        Do("click GameController.AddScore 10");
        Assert.Equal(score + 10, Gc.score);
    }

    [Fact]
    public void TenKillsBringAWarningThenShieldSoldiers()
    {
        Run();
        // Ten Space presses bring a warning. 2.1 s later an enemy4 appears at the hero's height.
        for (int i = 0; i < 10; i++)
        {
            Do("key Space");
        }
        Assert.Contains(Show(), line => line.StartsWith("warning: "));
        Assert.False(Active("enemy4(Clone)"));
        Do("wait 2.1");
        Assert.Contains(Show(), line => line.StartsWith("object: enemy4(Clone) "));
        Assert.False(Active("warning"));
        Assert.Equal(Hero.transform.position.y, GameObject.Find("enemy4(Clone)").transform.position.y, 4);
    }

    [Fact]
    public void LaterMapsSendOneJetpackEnemyOnly()
    {
        Run();
        // With currentMap at 2, six waves bring exactly one enemy7 among several enemy4.
        Do("set hero PlayerController.currentMap 2");
        for (int wave = 0; wave < 6; wave++)
        {
            for (int i = 0; i < 10; i++)
            {
                Do("key Space");
            }
            Do("wait 2.1");
        }
        Assert.Equal(1, Count("enemy7(Clone)"));
        Assert.True(Count("enemy4(Clone)") > 0);
    }

    [Fact]
    public void PauseFreezesTheHeroAndItsButtonsResumeReplayAndLeave()
    {
        Run();
        Do("click GameController.Pause");
        Assert.True(Active("PausePannel"));
        // Pausing stops the hero's animation and mutes him, and score and position stay fixed for
        // the second that follows.
        Assert.Contains(Show(), line => line.StartsWith("hero: ") && line.EndsWith("animation chay at speed 0, sound muted"));
        int score = Gc.score;
        float x = Hero.transform.position.x;
        Do("wait 1");
        Assert.Equal(score, Gc.score);
        Assert.Equal(x, Hero.transform.position.x);
        // Button 1 resumes play with the animation back at full speed.
        Do("click GameController.BtnInPause 1", "wait 0.5");
        Assert.Equal(GameController.GameState.playnormal, GameController.gs);
        Assert.Equal(1, Hero.sa.timeScale);
        Assert.True(Gc.score > score);
        GameController before = Gc;
        Do("click GameController.BtnInPause 2");
        // Button 2 reloads the scene. Until the new scene starts, show prints no state line.
        Assert.DoesNotContain(Show(), line => line.StartsWith("state:"));
        Do("wait 0.3");
        // A destroyed Unity object compares equal to null, so this shows the old controller went
        // with the old scene.
        Assert.True(before == null && Gc != null);
        // Button 4 leaves for the menu with the shop open, and button 3 leaves with the start
        // panel.
        Do("click GameController.BtnInPause 4", "wait 0.1");
        Assert.Equal("menu", Engine.sceneName);
        Assert.True(Active("ShopPanel"));
        Do("click MenuController.Play", "wait 5.4", "click GameController.BtnInPause 3", "wait 0.1");
        Assert.True(Active("StartPanel") && !Active("ShopPanel"));
    }
}
