using UnityEngine;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void BootReachesTheMenuThroughTheHeadphonesScreen()
    {
        Start(null);
        Host.Run(3);
        Assert.Equal("HeadphonesScene", Application.loadedLevelName);
        Host.Run(1.5f);
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void SecondTestStartsFresh()
    {
        Start("menu");
        Assert.Equal("menu", Application.loadedLevelName);
        Assert.NotNull(SoundManager.SharedManager);
    }
}
