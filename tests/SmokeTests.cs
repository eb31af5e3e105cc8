using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void J01_StartUp()
    {
        Start();
        Run("frames 5");
        Assert.Contains("[scene] Title loaded", Output);
        Assert.Contains("[bgm] BGM_Title", Output);
        Assert.Contains("[android] updateAd(0)", Output);
    }
}
