/*
 * Tests a fading form's life cycle. It fades in to open, moves to a background state and back at
 * Node1, then fades out to closed and is destroyed. The constructor runs after SceneTest has built
 * the scene, so the "Form" object already exists when it is looked up. HoverForm is a subclass
 * whose layout step hands its own button to SetupHoverButton.
 */
using pumpkin.display;
using pumpkin.events;
using UnityEngine;
using Xunit;

public class FormTests : SceneTest
{
    // Fields
    private FadeUniForm form;

    // Methods
    public FormTests()
    {
        this.form = GameObject.Find("Form").GetComponent<FadeUniForm>();
    }

    private class HoverForm : FadeUniForm
    {
        /// <summary>
        /// The button starts on frame 2, so the later return to frame 1 can be seen.
        /// </summary>
        public MovieClip button = new MovieClip { totalFrames = 2, currentFrame = 2 };

        public override void UpdateLayout()
        {
            base.SetupHoverButton(this.button);
        }
    }

    [Fact]
    public void FormFadesInOnStartAndIsThenOpen()
    {
        Assert.Contains("transitioning in: Form", this.Run());
        Assert.Equal((0f, "transitionIn"), (this.form.movieClip.alpha, this.form.formState));
        this.Run("wait 0.4");
        // At 0.4 s the form is still invisible, so the fade waits before it starts. It is fully
        // open by 0.75 s.
        Assert.Equal(0f, this.form.movieClip.alpha);
        this.Run("wait 0.35");
        Assert.Equal((1f, "open"), (this.form.movieClip.alpha, this.form.formState));
    }

    [Fact]
    public void FormGoesToTheBackgroundAndComesForwardAtNode1()
    {
        this.Run("wait 1", "send Form GotoBackground 0.3", "wait 0.4");
        // The 0.3 sent with GotoBackground becomes the hidden form's alpha.
        Assert.Equal(("hidden", "0.30"), (this.form.formState, this.form.movieClip.alpha.ToString("F2")));
        Transform camera = Camera.main.transform, node = GameObject.Find("Node1").transform;
        this.Run("send Form GotoForeground", "wait 1.1");
        Assert.Equal(node.rotation.eulerAngles.ToString(), camera.rotation.eulerAngles.ToString());
        // At 1.1 s the camera already matches the node's rotation but is still travelling. By 1.6
        // s it has reached the node's position.
        Assert.NotEqual(node.position.ToString(), camera.position.ToString());
        this.Run("wait 0.5");
        Assert.Equal(node.position.ToString(), camera.position.ToString());
        // Coming forward reparents the form under Node1 and aligns its rotation.
        Assert.Same(node, this.form.transform.parent);
        Assert.Equal(node.rotation.eulerAngles.ToString(), this.form.transform.rotation.eulerAngles.ToString());
        Assert.Equal(("open", 1f), (this.form.formState, this.form.movieClip.alpha));
    }

    [Fact]
    public void CloseFadesTheFormOutThenReportsAndDestroysIt()
    {
        this.Run("wait 1");
        // The first 0.2 s of closing prints nothing while the form is still transitioning out.
        Assert.Equal("", this.Run("send Form Close", "wait 0.2"));
        Assert.Equal("transitionOut", this.form.formState);
        Assert.Equal("form closed: ok", this.Run("wait 0.2"));
        Assert.Equal((0f, "closed"), (this.form.movieClip.alpha, this.form.formState));
        Assert.Null(GameObject.Find("Form"));
    }

    [Fact]
    public void FormClosedWithNoCallerEndsClosedAndDestroyed()
    {
        // With no callback set, closing still ends in the closed state and destroys the form, but
        // prints no message.
        this.form.onFormClosed = null;
        Assert.DoesNotContain("form closed", this.Run("wait 1", "send Form Close", "wait 0.4"));
        Assert.Equal("closed", this.form.formState);
        Assert.Null(GameObject.Find("Form"));
    }

    [Fact]
    public void HoverButtonShowsFrame2OnEnterAndDownAndFrame1OnUpAndLeave()
    {
        MovieClip button = new GameObject("Hover").AddComponent<HoverForm>().button;
        this.Run("wait 0.1");
        // One 0.1 s wait is enough for the button to move from its initial frame 2 to frame 1.
        Assert.Equal(1, button.currentFrame);
        // The events alternate, so each one changes the frame. Enter and down show frame 2, while
        // leave and up show frame 1.
        foreach ((string type, int frame) in new[] { (MouseEvent.MOUSE_ENTER, 2), (MouseEvent.MOUSE_LEAVE, 1), (MouseEvent.MOUSE_DOWN, 2), (MouseEvent.MOUSE_UP, 1) })
        {
            button.dispatchEvent(new CEvent(type));
            Assert.Equal(frame, button.currentFrame);
        }
    }
}
