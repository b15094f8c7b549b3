/*
 * Checks the launch screen's intro and handover to the main menu. The launch clip starts centred
 * at (512, 384), slightly squashed and invisible. Clicking the logo disables it and fades it out
 * while main_menu appears, and "showMenu" brings it back. A second handover must not create
 * another main_menu.
 */
using System.Linq;
using pumpkin.display;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void LaunchScreenFadesInAndHandsOverToTheMainMenu()
    {
        MovieClip launch = Clip("launch_screen");
        Assert.Equal((512f, 384f, 0.96f, 0f), (launch.x, launch.y, launch.scaleY, launch.alpha));
        // The second click comes in the same step as the first, before the clip has faded.
        this.Run("wait 1", "click logo", "click logo");
        Assert.False(launch.mouseEnabled);
        this.Run("wait 0.5");
        MovieClip main = Clip("main_menu");
        Assert.Equal((0f, 512f, 384f), (launch.alpha, main.x, main.y));
        this.Run("wait 1", "send Menu showMenu", "wait 1");
        Assert.Equal((1f, 1f, true), (main.alpha, launch.alpha, launch.mouseEnabled));
        this.Run("click logo", "wait 2");
        // Searching all roots' descendants with Assert.Single confirms that the second handover
        // reused the one main_menu.
        Assert.Single(Program.Roots().SelectMany(r => Program.Descendants(r.root)), c => c.name == "main_menu");
        Assert.Equal((0f, 1f), (launch.alpha, main.alpha));
    }
}
