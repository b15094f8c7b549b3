/*
 * Checks the full-screen overlays, the pointer trail, the random colour pickers and the
 * preloader's log. Overlays are read from PlayerLoop.drawn as texture, rect and colour entries.
 * Drawn uses Assert.Single, so a test fails if a texture is drawn zero times or more than once in
 * the frame.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EffectsTests : SceneTest
{
    // Methods
    private static (Texture texture, Rect rect, Color color) Drawn(string name)
    {
        return Assert.Single(PlayerLoop.drawn, d => d.texture.name == name);
    }

    [Fact]
    public void FadeFromBlackHoldsThenEasesToClear()
    {
        // Before any wait, the black overlay covers the whole 1024x768 screen fully opaque.
        Assert.Equal("(x:0.00, y:0.00, width:1024.00, height:768.00) 1", Drawn("black").rect + " " + Drawn("black").color.a);
        this.Run("wait 0.2");
        Assert.Equal(1f, Drawn("black").color.a);
        this.Run("wait 0.8");
        // At 1.0 s the fade is partway through. By 1.9 s it reaches zero to three decimal places.
        Assert.InRange(Drawn("black").color.a, 0.01f, 0.99f);
        this.Run("wait 0.9");
        Assert.Equal(0f, Drawn("black").color.a, 3);
    }

    [Fact]
    public void WatermarkIsDrawnOnceAFrameAtTheBottomRightAndFaint()
    {
        this.Run("wait 0.1");
        // The rect sits 10 px in from the bottom-right corner: 1024-128-10=886 and 768-64-10=694.
        Assert.Equal("(x:886.00, y:694.00, width:128.00, height:64.00) RGBA(0.500, 0.500, 0.500, 0.250)", Drawn("logo").rect + " " + Drawn("logo").color);
    }

    [Fact]
    public void TrailFollowsThePointerAndChangesTintWhileHeld()
    {
        Transform trail = GameObject.Find("Trail").transform;
        this.Run("mouse 512 384 up", "wait 0.04");
        // The screen centre (512, 384) maps to world x 0 and y 0, with the trail at depth 2.
        Assert.Equal("(0.00, 0.00, 2.00)", trail.position.ToString());
        this.Run("mouse 1000 100 up", "wait 0.04");
        // A pointer far right and near the top of the screen moves the trail to positive x and
        // negative y.
        Assert.True(trail.position.x > 0.5f && trail.position.y < -0.5f);
        Material material = trail.renderer.material;
        HashSet<Color> tints = new HashSet<Color>();
        this.Run("mouse 512 384 down");
        // This samples the tint at 20 steps of 0.04 s, 0.8 s of holding. More than two distinct
        // values shows that the tint keeps changing while the button is down.
        for (int i = 0; i < 20; i++)
        {
            tints.Add(material.GetColor("_TintColor"));
            this.Run("wait 0.04");
        }
        Color held = material.GetColor("_TintColor");
        this.Run("mouse 512 384 up", "wait 0.5");
        // After release and 0.5 s, the tint stays at the last value it had while held.
        Assert.Equal((true, held), (tints.Count > 2, material.GetColor("_TintColor")));
    }

    [Fact]
    public void RandomColoursPickEachOfTheirEight()
    {
        TrailManager trail = GameObject.Find("Trail").GetComponent<TrailManager>();
        MenuSystem menu = GameObject.Find("Menu").GetComponent<MenuSystem>();
        // With 2000 draws each, both pickers are expected to yield exactly eight distinct colours.
        Assert.Equal(8, Enumerable.Range(0, 2000).Select(i => trail.GetRandomColor()).Distinct().Count());
        Assert.Equal(8, Enumerable.Range(0, 2000).Select(i => menu.GetRandomBgColor()).Distinct().Count());
    }

    [Fact]
    public void PreloaderLogsNothingOnceAtTheStart()
    {
        // Splitting on newlines makes "nothing" match only as a whole printed line. The next check
        // is a plain substring test.
        Assert.Contains("nothing", this.Run().Split('\n'));
        Assert.DoesNotContain("nothing", this.Run("wait 1"));
    }
}
