using BE;
using UnityEngine.UI;
using Xunit;

public class SmokeTests
{
    [Fact]
    public void VictoryAfterThreeWaves()
    {
        Battle.Plain("Mission1_1", null, "frames 2", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "frames 160", "call BE OnButtonNextWave", "frames 160");
        Assert.Equal("VICTORY", Battle.Get<Text>("UIResult/title").text);
        Assert.Equal(160, BESetting.Credits);
    }
}
