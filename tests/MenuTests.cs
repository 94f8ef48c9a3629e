using UnityEngine;
using Xunit;

public class MenuTests : Game
{
    [Fact]
    public void FirstStartSeedsTheSave()
    {
        Assert.Equal(1000, PlayerPrefs.GetInt("gold"));
        Assert.Equal("1@2", PlayerPrefs.GetString("listgun"));
        Assert.Equal("player1", PlayerPrefs.GetString("playername"));
        Assert.Equal(0, PlayerPrefs.GetInt("tut"));
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Do("show");
        Assert.Contains("goldText: 1000", output);
        Assert.Contains(output, line => line.StartsWith("ad: "));
    }
}
