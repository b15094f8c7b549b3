// Stand-in for iTween: not iTween, a small working replacement with only ValueTo, MoveTo,
// RotateTo, Stop, Hash and EaseType, each tween a component of its object as in iTween.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    // Fields
    private Hashtable args;
    private string method;
    private float start;
    private Vector3 from;
    private Vector3 to;
    private bool running;

    // Methods
    public enum EaseType { linear, easeInOutSine, easeInOutCubic }

    public static Hashtable Hash(params object[] args) => pumpkin.tweener.Tweener.Hash(args);

    public static void ValueTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "value");
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "position");
    }

    public static void RotateTo(GameObject target, Hashtable args)
    {
        Launch(target, args, "rotation");
    }

    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            UnityEngine.Object.Destroy(tween);
        }
    }

    private static void Launch(GameObject target, Hashtable args, string method)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.args = args;
        tween.method = method;
        tween.start = Time.time + Convert.ToSingle(args["delay"] ?? 0f);
    }

    private void Update()
    {
        if (Time.time < this.start)
        {
            return;
        }
        if (!this.running)
        {
            this.running = true;
            if (this.method == "value")
            {
                this.from = new Vector3(Convert.ToSingle(this.args["from"]), 0f, 0f);
                this.to = new Vector3(Convert.ToSingle(this.args["to"]), 0f, 0f);
            }
            else if (this.method == "position")
            {
                this.from = base.transform.position;
                this.to = (Vector3)this.args["position"];
            }
            else
            {
                this.from = base.transform.rotation.eulerAngles;
                Vector3 turn = (Vector3)this.args["rotation"] - this.from;
                this.to = this.from + new Vector3(Shortest(turn.x), Shortest(turn.y), Shortest(turn.z));
            }
        }
        float time = Convert.ToSingle(this.args["time"] ?? 1f);
        float t = Math.Min(1f, (Time.time - this.start) / time);
        // With no easetype this eases linearly, where iTween defaults to easeOutExpo; an easetype
        // given as a string also falls back to linear here, though iTween accepts strings.
        Vector3 value = this.from + (this.to - this.from) * Ease(this.args["easetype"] as EaseType? ?? EaseType.linear, t);
        if (this.method == "value")
        {
            base.gameObject.SendMessage((string)this.args["onupdate"], value.x);
        }
        else if (this.method == "position")
        {
            base.transform.position = value;
        }
        else
        {
            base.transform.rotation = Quaternion.Euler(value);
        }
        if (t >= 1f)
        {
            UnityEngine.Object.Destroy(this);
            if (this.args["oncomplete"] != null)
            {
                base.gameObject.SendMessage((string)this.args["oncomplete"]);
            }
        }
    }

    private static float Shortest(float degrees)
    {
        return ((degrees % 360f) + 540f) % 360f - 180f;
    }

    private static float Ease(EaseType type, float t)
    {
        if (type == EaseType.easeInOutCubic)
        {
            return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
        }
        if (type == EaseType.easeInOutSine)
        {
            return (1f - (float)Math.Cos(Math.PI * t)) / 2f;
        }
        return t;
    }
}
