using System;
using pumpkin.text;
using Xunit;

public class ClockTests : SceneTest
{
    [Fact]
    public void HandsAndDigitalTimeFollowTheMachineClock()
    {
        DateTime before = DateTime.Now;
        this.Run("wait 9");
        DateTime after = DateTime.Now;
        Assert.Contains(Clip("time_hour").currentFrame, new[] { (before.Hour + 11) % 12 + 1, (after.Hour + 11) % 12 + 1 });
        Assert.Contains(Clip("time_minute").currentFrame, new[] { before.Minute + 1, after.Minute + 1 });
        Assert.Contains(Clip<TextField>("txt").text, new[] { before.ToString("h:mm"), after.ToString("h:mm") });
        Assert.Equal(1f, Clip("time_hour").alpha);
    }
}
