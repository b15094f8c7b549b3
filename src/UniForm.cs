/*
 * Base form for SWF movie clip screens, tracking a formState string through transitionIn, open,
 * hidden, transitionOut and closed. Start calls UpdateLayout and then TransitionIn. Subclasses
 * animate and then call OnEndTransitionIn or OnEndTransitionOut, and OnEndTransitionOut reports
 * formExitResponse through onFormClosed. The base methods only set state; animation comes from
 * subclasses, which use the camera and hover-button helpers here.
 */
using pumpkin;
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using pumpkin.tweener;
using UnityEngine;

public class UniForm : InteractiveMovieClipBehaviour
{
    // Fields
    public HandleFormClosed onFormClosed;
    /// <summary>
    /// Passed to onFormClosed when the close transition ends.
    /// </summary>
    public string formExitResponse = string.Empty;
    public string formState = string.Empty;
    public static string OK = "ok";
    public static string CANCEL = "cancel";
    public static string BACK = "back";
    // Methods
    public virtual void Start()
    {
        this.UpdateLayout();
        this.TransitionIn();
    }

    protected virtual void TransitionCameraToNode(int i)
    {
        // Looks up an object named "Node" plus the index, e.g. 2 gives Node2; GameObject.Find
        // returns null if none exists, and node.transform then throws.
        GameObject node = GameObject.Find("Node" + i);
        iTween.MoveTo(Camera.main.gameObject, iTween.Hash("position", node.transform.position, "time", 1.5f, "easetype", iTween.EaseType.easeInOutCubic));
        iTween.RotateTo(Camera.main.gameObject, iTween.Hash("rotation", node.transform.rotation.eulerAngles, "time", 1, "easetype", iTween.EaseType.easeInOutSine));
        // The form is parented to the node with zero local rotation, so it faces the same way as
        // the node the camera moves to.
        base.transform.parent = node.transform;
        base.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Target of iTween onupdate callbacks, which reach it by name.
    /// </summary>
    public virtual void UpdateMCAlpha(float val)
    {
        base.movieClip.alpha = val;
    }

    public virtual void TransitionIn()
    {
        this.formState = "transitionIn";
    }
    // Properties
    public virtual float OverlayAlpha
    {
        get
        {
            return 0f;
        }
    }

    public virtual void TransitionOut()
    {
        this.formState = "transitionOut";
    }

    public virtual void OnEndTransitionIn()
    {
        this.formState = "open";
    }

    public virtual void OnEndTransitionOut()
    {
        this.formState = "closed";
        if (this.onFormClosed != null)
        {
            this.onFormClosed(this.formExitResponse);
        }
    }

    public virtual void Close()
    {
        UniFormManager.HideForm(this);
    }

    public override void Update()
    {
        base.Update();
    }

    public virtual void GotoBackground(float amt)
    {
        this.formState = "hidden";
    }

    public virtual void GotoForeground()
    {
        this.formState = "open";
    }

    public virtual void UpdateLayout()
    {
    }

    /// <summary>
    /// Enter and press show frame 2; release and leave return to frame 1, where the button starts.
    /// </summary>
    protected void SetupHoverButton(MovieClip button)
    {
        button.addEventListener(pumpkin.events.MouseEvent.MOUSE_ENTER, this.onButtonOver);
        button.addEventListener(pumpkin.events.MouseEvent.MOUSE_DOWN, this.onButtonOver);
        button.addEventListener(pumpkin.events.MouseEvent.MOUSE_UP, this.onButtonOut);
        button.addEventListener(pumpkin.events.MouseEvent.MOUSE_LEAVE, this.onButtonOut);
        button.gotoAndStop(1);
    }

    protected virtual void onButtonOver(CEvent e)
    {
        MovieClip button = e.currentTarget as MovieClip;
        button.gotoAndStop(2);
    }

    protected virtual void onButtonOut(CEvent e)
    {
        MovieClip button = e.currentTarget as MovieClip;
        button.gotoAndStop(1);
    }
}
