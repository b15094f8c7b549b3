/*
 * Fades a form's movie clip alpha with iTween. It fades in after opening, fades out and then
 * destroys itself on close, and dims or restores when sent behind or brought in front of other
 * forms. Each method stops any running tween on the game object before starting its own, so two
 * fades never run at once. iTween calls back by method name, so UpdateMCColor, UpdateMCAlpha and
 * the OnEnd handlers are reached through the strings in the hashes.
 */
using System;
using pumpkin.display;
using UnityEngine;

public class FadeUniForm : UniForm
{
    // Methods
    protected void UpdateMCColor(float val)
    {
        base.movieClip.alpha = val;
    }

    // Properties
    public virtual int Node
    {
        get
        {
            return 1;
        }
    }

    public virtual float FadeOutTime
    {
        get
        {
            return 0.3f;
        }
    }

    public virtual float FadeInTime
    {
        get
        {
            return 0.3f;
        }
    }

    public virtual float FadeOutDelayTime
    {
        get
        {
            return 0f;
        }
    }

    public virtual float FadeInDelayTime
    {
        get
        {
            return 0.4f;

        }
    }
    public override void TransitionOut()
    {
        base.TransitionOut();
        iTween.Stop(base.gameObject);
        iTween.ValueTo(base.gameObject, iTween.Hash("onupdate", "UpdateMCColor", "oncomplete", "OnEndTransitionOut", "to", 0, "from", 1, "easetype", iTween.EaseType.easeInOutCubic, "time", this.FadeOutTime, "delay", this.FadeOutDelayTime));
    }

    public override void OnEndTransitionOut()
    {
        base.OnEndTransitionOut();
        // The base call comes first so that onFormClosed fires before the form is destroyed.
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public override void TransitionIn()
    {
        base.TransitionIn();

        iTween.Stop(base.gameObject);
        Debug.Log("transitioning in: " + base.gameObject.name);
        // Alpha is set to 0 at once so the form stays invisible during the 0.4 s FadeInDelayTime,
        // before the tween begins.
        base.movieClip.alpha = 0f;
        iTween.ValueTo(base.gameObject, iTween.Hash("onupdate", "UpdateMCColor", "oncomplete", "OnEndTransitionIn", "to", 1, "from", 0, "easetype", iTween.EaseType.easeInOutCubic, "time", this.FadeInTime, "delay", this.FadeInDelayTime));
    }

    public override void GotoBackground(float amt)
    {
        base.formState = "hidden";
        iTween.Stop(base.gameObject);
        // The tween starts from the current alpha, so an interrupted fade carries on smoothly
        // toward amt.
        iTween.ValueTo(base.gameObject, iTween.Hash("from", base.movieClip.alpha, "to", amt, "onupdate", "UpdateMCAlpha", "time", this.FadeOutTime, "delay", this.FadeOutDelayTime));
    }

    public override void GotoForeground()
    {
        base.TransitionCameraToNode(this.Node);
        base.formState = "open";
        iTween.Stop(base.gameObject);
        iTween.ValueTo(base.gameObject, iTween.Hash("from", base.movieClip.alpha, "to", 1f, "onupdate", "UpdateMCAlpha", "time", this.FadeInTime, "delay", this.FadeInDelayTime));
    }
}
