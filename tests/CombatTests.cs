/*
 * Drives the combat controls through Game's helpers: Do's tap commands name on-screen buttons, its
 * click commands name GameController methods, and PlayerPrefs written before Run set which guns
 * are owned and upgraded. The tests check that Fire spawns bullets and keeps its cooldown, that
 * each gun spends its own ammo, that Splash swings the knife or throws the current gun's special,
 * and that ChangeGun walks the owned guns in list order.
 */
using UnityEngine;
using Xunit;

public class CombatTests : Game
{
    // All five guns owned; the given ones upgraded once.
    void Armed(params string[] upgraded)
    {
        // The keys are written before Run so the game starts with them; listgun holds gun numbers
        // joined by '@' and numberofgun says how many of them are cycled.
        PlayerPrefs.SetString("listgun", "1@2@3@4@5");
        PlayerPrefs.SetInt("numberofgun", 5);
        foreach (string gun in upgraded)
        {
            PlayerPrefs.SetInt(gun + "lv", 1);
        }
        Run();
    }

    void Gun(int number)
    {
        // The number must be one of the owned guns, or this loop never ends.
        while (ChangeGunController.cgc.currentGun != number)
        {
            Do("tap ChangeGun");
        }
    }

    [Fact]
    public void FireButtonShootsFromTheMuzzleAndSetsTheCooldown()
    {
        Run();
        Do("tap Fire");
        Assert.Contains(Show(), line => line.StartsWith("object: pistolbullet(Clone) "));
        Assert.Contains("sound: soundpistol", Engine.log);
        Assert.Equal(Hero.gunPos[0].position.y, GameObject.Find("pistolbullet(Clone)").transform.position.y);
        // A fill above 0.9 right after the shot means the cooldown has just begun; the next tap
        // lands inside it and adds no bullet.
        Assert.True(ChangeGunController.cgc.fillFire.fillAmount > 0.9f);
        Do("tap Fire");
        Assert.Equal(1, Count("pistolbullet(Clone)"));
        Do("wait 2", "tap Fire");
        Assert.Equal(2, Count("pistolbullet(Clone)"));
        // A finger held on the left half doesn't move where the Fire touch lands.
        Do("wait 2");
        // Finger 0 begins a frame early so that, in the next frame, it is Stationary while finger
        // 1 begins on the Fire button's screen point.
        Input.Touch(0, new Vector2(10, 10), TouchPhase.Began);
        Engine.Frame();
        Input.Touch(1, Camera.main.WorldToScreenPoint(GameObject.Find("Fire").transform.position), TouchPhase.Began);
        Input.Touch(0, new Vector2(10, 10), TouchPhase.Stationary);
        Engine.Frame();
        Assert.Equal(3, Count("pistolbullet(Clone)"));
    }

    [Fact]
    public void GunsUseAmmoAndTheWebGLButtonsWorkOnlyOnWebGL()
    {
        Armed();
        Gun(2);
        Do("tap Fire", "wait 0.2");
        Assert.Equal(2, Count("shotgunbullet(Clone)"));
        Assert.Equal(9, Hero.numberBulletShotGun);
        Gun(3);
        Do("tap Fire", "tap Fire");
        Assert.Equal(48, Hero.numberBulletAssaultGun);
        // These buttons act only once the platform is WebGL, so this first pair leaves the ammo
        // and the gun index as they were.
        Do("click GameController.ShootBtn", "click GameController.ChangeGunBtn");
        Assert.Equal(48, Hero.numberBulletAssaultGun);
        Assert.Equal(3, ChangeGunController.cgc.indexGun);
        Do("platform webgl", "click GameController.ShootBtn", "click GameController.ChangeGunBtn");
        Assert.Equal(47, Hero.numberBulletAssaultGun);
        Assert.Equal(4, ChangeGunController.cgc.indexGun);
    }

    [Fact]
    public void FireFormShootsFireballs()
    {
        Run();
        LuckyBox(8);
        Do("wait 2.1", "tap Fire", "tap Splash", "wait 0.1");
        Assert.Equal(2, Count("fireBall(Clone)"));
        Assert.Equal(0, Count("pistolbullet(Clone)"));
        Assert.True(Active("fireSA") && !Active("sa"));
    }

    [Fact]
    public void SplashSwingsTheKnifeOrThrowsTheGunsSpecial()
    {
        Armed("assaultgun", "poisongun", "icegun");
        Do("tap Splash");
        Assert.True(Active("splash"));
        Assert.Contains("sound: soundknife", output);
        Do("wait 1");
        Assert.False(Active("splash"));
        Gun(3);
        Do("tap Splash");
        Assert.Equal(1, Count("grenade(Clone)"));
        Assert.Equal(4, Hero.numberGrenade);
        Gun(4);
        Do("tap Splash");
        // The poison gun's special is three poisionbeast clones for one use of its counter.
        Assert.Equal(3, Count("poisionbeast(Clone)"));
        Assert.Equal(4, Hero.timePoisionBeast);
        Gun(5);
        Do("tap Splash");
        Assert.Equal(1, Count("icegrenade(Clone)"));
        Assert.Equal(4, Hero.numberIceGrenade);
        Assert.Contains("splashText: 4", Show());
    }

    [Fact]
    public void UnupgradedGunsSwingTheKnifeAndUnlimitedAmmoCountsNothingDown()
    {
        Armed("assaultgun");
        Gun(4);
        Do("tap Splash");
        Assert.True(Active("splash"));
        Assert.Equal(0, Count("poisionbeast(Clone)"));
        Do("wait 1");
        Gun(3);
        // Under LuckyBox(3) nothing counts down: after a grenade and a shot, numberGrenade stays
        // at 5 and the assault ammo at 50.
        LuckyBox(3);
        Do("wait 2.1", "tap Splash", "tap Fire");
        Assert.Equal(1, Count("grenade(Clone)"));
        Assert.Equal(5, Hero.numberGrenade);
        Assert.Equal(50, Hero.numberBulletAssaultGun);
    }

    [Fact]
    public void ChangeGunCyclesTheOwnedGunsAndAnEmptyGunFallsBack()
    {
        Run();
        Do("tap ChangeGun", "wait 0.02");
        Assert.Equal(2, ChangeGunController.cgc.currentGun);
        Assert.Contains("gunImage: shotgunSp0 white fill 1.00", Show());
        Assert.Contains("numberBulletText: 10", output);
        // Emptying the shotgun makes the controller fall back to gun 1, the pistol, within 0.04
        // seconds.
        Do("set hero PlayerController.numberBulletShotGun 0", "wait 0.04");
        Assert.Equal(1, ChangeGunController.cgc.currentGun);
        Assert.Contains("gunImage: pistolSp0 white fill 1.00", Show());
    }

    [Fact]
    public void ListGunIsReadInOrderAndCycledByNumberOfGun()
    {
        PlayerPrefs.SetString("listgun", "1@3@5");
        PlayerPrefs.SetInt("numberofgun", 3);
        Run();
        // With 1@3@5, each tap moves to the next listed gun and the third wraps round: 1 to 3, 3
        // to 5, 5 to 1.
        Do("tap ChangeGun", "wait 0.02");
        Assert.Equal(3, ChangeGunController.cgc.currentGun);
        Do("tap ChangeGun", "wait 0.02");
        Assert.Equal(5, ChangeGunController.cgc.currentGun);
        Do("tap ChangeGun", "wait 0.02");
        Assert.Equal(1, ChangeGunController.cgc.currentGun);
    }
}
