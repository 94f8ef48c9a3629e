/*
 * Checks what the hero gains from each pickup during a run (health, ammo, gold and the lucky box's
 * powers) and how dropped items take their type and fall. The items come from the pool through
 * Game's Item and LuckyBox helpers, which fix Random so that the item type and the box roll are
 * known in advance. "hit" reports a contact with the named object.
 */
using UnityEngine;
using Xunit;

public class PickupTests : Game
{
    [Fact]
    public void PickupsHealRefillPayAndPowerUp()
    {
        // Seed 3 makes the run open with a health pickup present, which the first asserts rely on.
        Random.InitState(3);
        Run();
        Assert.True(Active("health"));
        // The trap takes a point and the pickup restores it to 5.
        Do("hit speartrap", "hit health", "wait 0.02");
        Assert.Equal(5, Hero.health);
        Assert.False(Active("health"));
        Item(1);
        Do("hit health");
        Assert.Contains(Show(), line => line.StartsWith("state: ") && line.Contains("health 5/5"));
        Item(2);
        // Ammo refills the shotgun from 3 to 10.
        Do("set hero PlayerController.numberBulletShotGun 3", "hit ammo");
        Assert.Equal(10, Hero.numberBulletShotGun);
        Do("spawn goldPrefab", "hit goldPrefab(Clone)", "wait 0.02");
        Assert.Equal(1001, PlayerPrefs.GetInt("gold"));
        // The text counts this run's gold, 1, while the save adds it to 1000.
        Assert.Contains("goldText: 1", Show());
        // Roll 0 gives power 1 and holds the game in addbonus under a banner for about 2 s.
        LuckyBox(0);
        Assert.Equal(1, Hero.specialItem);
        Assert.Equal(GameController.GameState.addbonus, GameController.gs);
        Assert.True(Active("boxEffect(Clone)"));
        Assert.Contains("luckkyBoxNameEffect: magnetsp", Show());
        Do("wait 2.1");
        Assert.Equal(GameController.GameState.playnormal, GameController.gs);
        Assert.False(Active("luckkyBoxNameEffect"));
        Assert.True(Hero.effectLuckyBox.gameObject.activeSelf);
        Assert.Equal("1", Hero.effectLuckyBox.state);
        Do("click GameController.Pause", "wait 0.5");
        Assert.Equal(GameController.GameState.pause, GameController.gs);
    }

    [Fact]
    public void LuckyBoxRollsAndTimes()
    {
        Run();
        // Each row is roll, power, time. Rolls 2 to 4 give powers 1 or 2 for 5 s; rolls 5 to 9
        // give powers 3 or 4 for 8 s.
        foreach ((int roll, int power, float time) in new[] { (2, 1, 5f), (3, 2, 5f), (4, 2, 5f), (5, 3, 8f), (7, 3, 8f), (8, 4, 8f), (9, 4, 8f) })
        {
            LuckyBox(roll);
            Assert.Equal(power, Hero.specialItem);
            // The box's own 2 s pause the timer; then the power-up lasts its time.
            Do("wait 2", "wait " + (time - 0.1f).ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal(power, Hero.specialItem);
            Do("wait 0.2");
            Assert.Equal(0, Hero.specialItem);
            Do("wait 2");
        }
        // A box taken while a power is running keeps the first power: roll 9 does not replace
        // power 1.
        LuckyBox(2);
        LuckyBox(9);
        Assert.Equal(1, Hero.specialItem);
    }

    [Fact]
    public void ItemsTakeTheirTypeAndLandOnAPlatform()
    {
        Run();
        GameObject item = Item(2);
        Assert.Equal("ammo", item.name);
        Assert.True(item.transform.Find("ammo").gameObject.activeSelf && !item.transform.Find("health").gameObject.activeSelf);
        item.SetActive(false);
        Item(3);
        Assert.Equal("ammo", item.name);
        item.SetActive(false);
        foreach ((int roll, string name) in new[] { (1, "health"), (2, "ammo"), (3, "luckybox"), (4, "luckybox") })
        {
            // Enabling the pooled item draws Range(1, 5). Roll 1 gives health, 2 gives ammo, and 3
            // or 4 give the lucky box.
            Seed(roll, 1, 5);
            item.SetActive(true);
            Assert.Equal(name, item.name);
            Assert.True(item.transform.Find(name).gameObject.activeSelf);
            float y = item.transform.position.y;
            Do("wait 0.1");
            Assert.True(item.transform.position.y < y);
            // After touching GroundMid the item stops falling, so its height stays the same over
            // the next 0.1 s.
            Do("hit " + name + " GroundMid", "wait 0.1");
            y = item.transform.position.y;
            Do("wait 0.1");
            Assert.Equal(y, item.transform.position.y);
            item.SetActive(false);
        }
    }
}
