/*
 * Checks a clock scene's timed intro, analogue hands and digital time, options panel and its three
 * toggles, and quitting. It drives the scene through SceneTest.Run with "wait", "click" and "key"
 * commands, then compares the printed log and display-object states. Each test starts from a
 * freshly built scene, and waits add up, so every timing counts from the start. The static panel
 * array names the option clips, and its indices 4 to 6 are the three toggles.
 */
using System;
using System.Linq;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class ClockTests : SceneTest
{
    // Fields
    private static string[] panel = { "item1", "item2", "item3", "item4", "timeToggle", "clockToggle", "nightToggle", "backBtn" };

    // Methods
    private void OpenPanel()
    {
        // The intro's waits add up to 8 s (0.4+0.1+2.5+1+1+1+2), which leaves the clock settled.
        // The 1.5 s fade wait is past the 1.4 s at which the options test still sees the panel
        // disabled, and the toggle tests rely on it taking input by then.
        this.Run("wait 8", "click optionsBtn", "wait 1.5");
    }

    [Fact]
    public void IntroPlaysInTheOrderAndTimingOfStartApp()
    {
        // With no commands, Run only flushes what Build printed, so the assertions below see only
        // what each wait prints.
        this.Run();
        Assert.Equal("", this.Run("wait 0.4"));
        Assert.Equal("sound intro", this.Run("wait 0.1"));
        Assert.Equal("sound changeTime", this.Run("wait 2.5"));
        Assert.Equal((1f, 0f), (Clip("logotitle").alpha, Clip("time_hour").alpha));
        Assert.Equal("Fading Background out", this.Run("wait 1"));
        Assert.Equal("Fading in Clock\nsound changeTime", this.Run("wait 1"));
        Assert.Equal("sound fade", this.Run("wait 1"));
        this.Run("wait 2");
        // By this point 8 s have passed. The logo and background are gone, the hands are shown,
        // the options button is faint at 0.3, and the panel is still hidden.
        Assert.Equal(new[] { 0f, 0f, 1f, 1f, 0.3f, 0f, 0f }, new[] { "logotitle", "bg", "time_hour", "time_minute", "optionsBtn", "item1", "backBtn" }.Select(n => Clip(n).alpha));
        Assert.False(Clip("options").mouseEnabled);
    }

    [Fact]
    public void HandsAndDigitalTimeFollowTheMachineClock()
    {
        DateTime before = DateTime.Now;
        this.Run("wait 9");
        DateTime after = DateTime.Now;
        // This maps the 24-hour hour to a 1 to 12 frame. For example, 15 gives (26%12)+1=3, and
        // both 0 and 12 give 12. Both readings are accepted because the hour or minute may roll
        // over during the 9 s wait.
        Assert.Contains(Clip("time_hour").currentFrame, new[] { (before.Hour + 11) % 12 + 1, (after.Hour + 11) % 12 + 1 });
        // Frames start at 1, so minute 0 is frame 1.
        Assert.Contains(Clip("time_minute").currentFrame, new[] { before.Minute + 1, after.Minute + 1 });
        Assert.Contains(Clip<TextField>("txt").text, new[] { before.ToString("h:mm"), after.ToString("h:mm") });
    }

    [Fact]
    public void OptionsButtonOpensThePanelAndBackButtonClosesIt()
    {
        this.Run("wait 8");
        // Partway through the opening transition, only one sound has played and neither the panel
        // nor its button accepts clicks.
        Assert.Equal("sound changeTime", this.Run("click optionsBtn", "wait 1.4"));
        Assert.False(Clip("options").mouseEnabled || Clip("optionsBtn").mouseEnabled);
        this.Run("wait 0.6");
        Assert.True(Clip("options").mouseEnabled);
        // Append builds a new sequence, so the static panel array itself never gains "bg".
        Assert.All(panel.Append("bg"), n => Assert.Equal(1f, Clip(n).alpha));
        Assert.Equal(0f, Clip("optionsBtn").alpha);
        Assert.Equal("sound fade", this.Run("click backBtn", "wait 2.3"));
        Assert.All(panel.Append("bg"), n => Assert.Equal(0f, Clip(n).alpha));
        // After closing, the options button is back to faint and clickable, and the panel stops
        // taking input.
        Assert.Equal((0.3f, true, false), (Clip("optionsBtn").alpha, Clip("optionsBtn").mouseEnabled, Clip("options").mouseEnabled));
    }

    [Fact]
    public void TimeToggleShowsAndHidesTheTimeBox()
    {
        this.OpenPanel();
        // EndsWith allows other lines to be printed before the toggle sound.
        Assert.EndsWith("sound toggleOn", this.Run("click timeToggle", "wait 0.1"));
        // Frame 2 is the on state and frame 1 the off state. This holds for every toggle.
        Assert.Equal((2, 1f), (Clip("timeToggle").currentFrame, Clip("timebox").alpha));
        Assert.Equal("sound toggleOff", this.Run("click timeToggle", "wait 0.1"));
        Assert.Equal((1, 0f), (Clip("timeToggle").currentFrame, Clip("timebox").alpha));
    }

    [Fact]
    public void ClockToggleSwitchesBetweenTwelveAndTwentyFourHours()
    {
        this.OpenPanel();
        Assert.EndsWith("sound toggleOn", this.Run("click clockToggle", "wait 0.1"));
        // "H:mm" is 24-hour, while the default "h:mm" is 12-hour without a leading zero.
        Assert.Equal((2, DateTime.Now.ToString("H:mm")), (Clip("clockToggle").currentFrame, Clip<TextField>("txt").text));
        Assert.Equal("sound toggleOff", this.Run("click clockToggle", "wait 0.1"));
        Assert.Equal((1, DateTime.Now.ToString("h:mm")), (Clip("clockToggle").currentFrame, Clip<TextField>("txt").text));
    }

    [Fact]
    public void NightToggleTurnsTheColourBackgroundOffAndOn()
    {
        this.OpenPanel();
        Renderer background = GameObject.Find("ColorBg").renderer;
        // No wait is needed, because the background switches on the click itself.
        Assert.EndsWith("sound toggleOn", this.Run("click nightToggle"));
        Assert.Equal((2, false), (Clip("nightToggle").currentFrame, background.enabled));
        Assert.Equal("sound toggleOff", this.Run("click nightToggle"));
        Assert.Equal((1, true), (Clip("nightToggle").currentFrame, background.enabled));
    }

    [Fact]
    public void TogglesDoNothingWhileThePanelTakesNoInput()
    {
        this.Run("wait 8");
        // Before the panel has ever opened, clicking the toggles prints nothing.
        Assert.Equal("", this.Run("click timeToggle", "click clockToggle", "click nightToggle"));
        // This shuts the panel again with a 2.1 s wait, less than the 2.3 s the options test
        // allows.
        this.Run("click optionsBtn", "wait 1.5", "click backBtn", "wait 2.1");
        Assert.Equal("", this.Run("click timeToggle", "click clockToggle", "click nightToggle", "wait 0.1"));
        // Skip(4).Take(3) selects timeToggle, clockToggle and nightToggle, all still at their off
        // frame.
        Assert.All(panel.Skip(4).Take(3), n => Assert.Equal(1, Clip(n).currentFrame));
        Assert.True(GameObject.Find("ColorBg").renderer.enabled);
    }

    [Fact]
    public void EscapeQuits()
    {
        Assert.EndsWith("quit", this.Run("key escape"));
        // Once the program has quit, Execute is expected to return false for any further command.
        Assert.False(Program.Execute("wait 1"));
    }
}
