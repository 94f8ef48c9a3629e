/*
 * Drives the menu scene through the host's text commands, then checks the save keys, the printed
 * interface lines and the scene changes that follow. Every test begins from the fresh engine and
 * empty save built by Game's constructor, so values such as 1000 gold come from the menu's own
 * first start. Do sends each command and fails as soon as an error line is printed. Show clears
 * the output and returns only what the "show" command printed, so any later assert on output reads
 * that listing alone. OpenGuns is the shared way into the shop's gun tab.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    /// <summary>
    /// The shop opens on its character tab, so tab 2 has to be chosen to reach the guns.
    /// </summary>
    void OpenGuns()
    {
        Do("click MenuController.ShopBtn", "click MenuController.ChangeShopPanel 2");
    }

    [Fact]
    public void FirstStartSeedsTheSave()
    {
        // The test sets nothing beforehand, so each of these values must be written by the menu's
        // first start.
        Assert.Equal(1000, PlayerPrefs.GetInt("gold"));
        Assert.Equal("1@2", PlayerPrefs.GetString("listgun"));
        Assert.Equal(2, PlayerPrefs.GetInt("numberofgun"));
        Assert.Equal("player1", PlayerPrefs.GetString("playername"));
        Assert.Equal(0, PlayerPrefs.GetInt("tut"));
        // The bitwise AND gives 1 only when both sound and music are 1.
        Assert.Equal(1, PlayerPrefs.GetInt("sound") & PlayerPrefs.GetInt("music"));
        Assert.Contains("goldText: 1000", Show());
        Assert.Contains(Engine.log, line => line.StartsWith("ad: "));
    }

    [Fact]
    public void SpaceWipesTheSaveAndTheNextStartSeedsIt()
    {
        // Gold is set to 5 first, so a later 1000 proves the save was seeded again rather than
        // kept.
        PlayerPrefs.SetInt("gold", 5);
        Do("key Space");
        Assert.False(PlayerPrefs.HasKey("listgun") || PlayerPrefs.HasKey("gold"));
        // Reloading the menu and letting one frame pass runs its startup again, which finds no
        // save and seeds it.
        Engine.Load("menu");
        Do("wait 0.02");
        Assert.Equal(1000, PlayerPrefs.GetInt("gold"));
    }

    [Fact]
    public void SoundAndMusicButtonsFlipTheSaveAndMute()
    {
        // SettingBtn takes true to open the panel and false to close it.
        Do("click MenuController.SettingBtn true", "click MenuController.SoundBtn");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.Contains("soundImg: off white fill 1.00", Show());
        output.Clear();
        Do("click MenuController.MusicBtn");
        // The music button plays no click sound, while Play below does, because sound has been
        // turned back on by then.
        Assert.DoesNotContain(output, line => line.StartsWith("sound:"));
        Assert.Equal(0, PlayerPrefs.GetInt("music"));
        Assert.True(MenuController.mc.au.mute);
        // Both flags are flipped back on first, so Play's click is heard and the menu audio is
        // unmuted.
        Do("click MenuController.SoundBtn", "click MenuController.MusicBtn", "click MenuController.Play");
        Assert.Contains("sound: soundclick", output);
        Assert.False(MenuController.mc.au.mute);
        // 5.2 s is the same loading wait that Run uses before the play scene opens.
        Do("wait 5.2");
        Assert.Equal("play", Engine.sceneName);
        Assert.True(SoundController.instance != null);
    }

    [Fact]
    public void PauseSoundButtonMutesTheHeroAndTurningItOnLeavesHimMuted()
    {
        Run();
        // The pause panel's buttons write the same sound key as the menu's.
        Do("click GameController.SoundBtn");
        Assert.True(Hero.au.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        // Turning sound back on does not unmute the hero: his audio stays muted, as the second
        // assert pins down.
        Do("click GameController.SoundBtn", "click GameController.MusicBtn");
        Assert.True(Hero.au.mute);
        Assert.True(Gc.au.mute);
        Assert.Equal("off", Gc.musicImg.sprite.name);
    }

    [Fact]
    public void HelpPagesStepThroughAndMarkTheTutorialSeen()
    {
        // The help panel opens on tut1. Two NextTut steps reach tut3, and a third closes the panel
        // and saves tut as 1.
        Do("click MenuController.HelpBtnOrInfo");
        Assert.Contains("panels: StartPanel, huongdan, huongdan/tut1", Show());
        Do("click MenuController.NextTut", "click MenuController.NextTut");
        Assert.Contains("panels: StartPanel, huongdan, huongdan/tut3", Show());
        Do("click MenuController.NextTut");
        Assert.Equal(1, PlayerPrefs.GetInt("tut"));
        Assert.False(Active("huongdan"));
    }

    [Fact]
    public void PanelsOpenCloseAndSwitch()
    {
        Do("click MenuController.SettingBtn true");
        Assert.True(Active("SettingPanel"));
        // Closing settings and opening the shop shows the character tab, PlayerPanel, first.
        Do("click MenuController.SettingBtn false", "click MenuController.ShopBtn");
        Assert.Contains("panels: ShopPanel, ShopPanel/PlayerPanel", Show());
        Do("click MenuController.ChangeShopPanel 2");
        Assert.True(Active("GunPanel") && !Active("PlayerPanel"));
        // The shop's way out sits on the gun tab's script, whichever tab is open.
        Do("click MenuController.ChangeShopPanel 1", "click GunShop.ExitShop");
        Assert.True(Active("StartPanel") && !Active("ShopPanel"));
    }

    [Fact]
    public void GunShopBrowsesUnlocksAndUpgrades()
    {
        OpenGuns();
        Assert.Contains("wpdesText: Decrease the reload time", Show());
        // Stepping back from the first gun reaches the ice gun, which is locked at a price of
        // 2000.
        Do("click GunShop.ChangeWP false");
        Assert.Contains("wpdesText: Freezers everything in your way", Show());
        Assert.Contains("priceText: 2000", output);
        // Three steps forward from the ice gun land on a locked gun priced 800.
        Do("click GunShop.ChangeWP true", "click GunShop.ChangeWP true", "click GunShop.ChangeWP true");
        Assert.Contains("priceText: 800", Show());
        // Unlocking appends gun 3 to the "@"-joined list and costs 800, so gold goes from 1000 to
        // 200. The price then switches to the first upgrade, 300.
        Do("click GunShop.UpgradeOrUnlockWP");
        Assert.Equal("1@2@3", PlayerPrefs.GetString("listgun"));
        Assert.Equal(3, PlayerPrefs.GetInt("numberofgun"));
        Assert.Contains("goldText: 200", Show());
        Assert.Contains("priceText: 300", output);
        // With 200 gold the 300 upgrade is refused, and both gold and level stay unchanged.
        Do("click GunShop.UpgradeOrUnlockWP");
        Assert.Equal(200, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("assaultgunlv"));
        PlayerPrefs.SetInt("gold", 5000);
        // Two upgrades cost 300 and then 600, so 5000 falls to 4100. Saved level 2 is shown as
        // LEVEL:3, one above the stored number.
        Do("click GunShop.UpgradeOrUnlockWP", "click GunShop.UpgradeOrUnlockWP");
        Assert.Equal(2, PlayerPrefs.GetInt("assaultgunlv"));
        Assert.Equal(60, PlayerPrefs.GetInt("numberbulletassaultgun"));
        Assert.Equal(7, PlayerPrefs.GetInt("numbergrenade"));
        Assert.Equal(5000 - 300 - 600, PlayerPrefs.GetInt("gold"));
        Assert.Contains("levelCurrentWP: LEVEL:3", Show());
    }

    [Fact]
    public void PistolStopsAtMaxAndLockedGunsAreNotUpgraded()
    {
        OpenGuns();
        // The pistol's single upgrade costs 500, taking gold from 1000 to 500, and reaches its
        // maximum at level 1. The price then reads MAX and the gold icon is hidden.
        Do("click GunShop.UpgradeOrUnlockWP");
        Assert.Equal(1, PlayerPrefs.GetInt("pistollv"));
        Assert.Contains("priceText: MAX", Show());
        Assert.False(Active("goldImg"));
        // A press at MAX, and a press on the locked ice gun (2000 against 500 gold), leave gold,
        // the unlock flag and the level unchanged.
        Do("click GunShop.UpgradeOrUnlockWP", "click GunShop.ChangeWP false", "click GunShop.UpgradeOrUnlockWP");
        Assert.Equal(500, PlayerPrefs.GetInt("gold"));
        Assert.Equal(0, PlayerPrefs.GetInt("icegununlock"));
        Assert.Equal(0, PlayerPrefs.GetInt("icegunlv"));
    }

    [Fact]
    public void PoisonGunUpgradeAddsAmmoToTheRun()
    {
        PlayerPrefs.SetInt("gold", 10000);
        OpenGuns();
        Do("click GunShop.ChangeWP true", "click GunShop.ChangeWP true", "click GunShop.ChangeWP true");
        // The first press unlocks the gun and the next two raise it to level 2. Run then shows
        // that level carried into the hero's ammo and poison time.
        Do("click GunShop.UpgradeOrUnlockWP", "click GunShop.UpgradeOrUnlockWP", "click GunShop.UpgradeOrUnlockWP");
        Assert.Equal(2, PlayerPrefs.GetInt("poisongunlv"));
        Run();
        Assert.Equal(20, Hero.numberBulletPosionGun);
        Assert.Equal(7, Hero.timePoisionBeast);
    }

    [Fact]
    public void CharacterShopBuysAndSelects()
    {
        Do("click MenuController.ShopBtn");
        Assert.Contains("priceText: SELECTED", Show());
        // Stepping back from the selected character reaches ANA, saved as player4. She costs 2000,
        // so the buy with 1000 gold changes nothing.
        Do("click PlayerShop.ChangePlayer false", "click PlayerShop.BuyOrSelect");
        Assert.Contains("playerName: ANA", Show());
        Assert.Equal(0, PlayerPrefs.GetInt("player4unlock"));
        Assert.Equal(1000, PlayerPrefs.GetInt("gold"));
        PlayerPrefs.SetInt("gold", 2000);
        // With exactly 2000 the purchase succeeds and leaves 0 gold. The button then offers
        // SELECT.
        Do("click PlayerShop.BuyOrSelect");
        Assert.Equal(1, PlayerPrefs.GetInt("player4unlock"));
        Assert.Equal(0, PlayerPrefs.GetInt("gold"));
        Assert.Contains("priceText: SELECT", Show());
        // Pressing again on an owned character selects it and writes its key as playername.
        Do("click PlayerShop.BuyOrSelect");
        Assert.Equal("player4", PlayerPrefs.GetString("playername"));
        Assert.Contains("priceText: SELECTED", Show());
        // Stepping on shows ALEX as owned but not selected.
        Do("click PlayerShop.ChangePlayer true");
        Assert.Contains("playerName: ALEX", Show());
        Assert.Contains("priceText: SELECT", output);
    }

    [Fact]
    public void PlayFillsTheLoadingBarThenOpensPlay()
    {
        // At 2.5 s the bar is half full, so it fills over about 5 s.
        Do("click MenuController.Play", "wait 2.5");
        Assert.True(Active("LoadingPanel") && !Active("StartPanel"));
        Assert.InRange(MenuController.mc.loadingFill.fillAmount, 0.49f, 0.51f);
        // At 4.9 s the scene is still the menu; by 5.1 s the play scene has loaded.
        Do("wait 2.4");
        Assert.Equal("menu", Engine.sceneName);
        Do("wait 0.2");
        Assert.Equal("play", Engine.sceneName);
    }
}
