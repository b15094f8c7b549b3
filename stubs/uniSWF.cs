// Stand-in for the uniSWF Flash-movie plug-in (pumpkin.*): not uniSWF and no renderer, a
// display list of named clips built from the plain-text placeholder of each swf (menu.swf.txt),
// their events, and a Tweener that really tweens, only with the members that the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using pumpkin.events;
using pumpkin.text;
using pumpkin.tweener;
using UnityEngine;

namespace pumpkin.swf { }

namespace pumpkin.events
{
    public class CEvent
    {
        // Fields
        public string type;
        public object currentTarget;

        // Methods
        public CEvent(string type)
        {
            this.type = type;
        }
    }

    public class MouseEvent
    {
        // Fields
        public const string CLICK = "click";
        public const string MOUSE_DOWN = "mouseDown";
        public const string MOUSE_UP = "mouseUp";
        public const string MOUSE_ENTER = "mouseEnter";
        public const string MOUSE_LEAVE = "mouseLeave";
    }

    public class EventDispatcher
    {
        // Fields
        private Dictionary<string, EventCallback> listeners = new Dictionary<string, EventCallback>();

        // Methods
        public delegate void EventCallback(CEvent e);

        public void addEventListener(string type, EventCallback callback)
        {
            this.listeners[type] = this.listeners.GetValueOrDefault(type) + callback;
        }

        public void dispatchEvent(CEvent e)
        {
            e.currentTarget = this;
            this.listeners.GetValueOrDefault(e.type)?.Invoke(e);
        }
    }
}

namespace pumpkin.display
{
    public class DisplayObject : EventDispatcher
    {
        // Fields
        public string name;
        public DisplayObjectContainer parent;
        public float alpha = 1f;
        public float x;
        public float y;
        public float scaleX = 1f;
        public float scaleY = 1f;
        public bool mouseEnabled = true;
    }

    public class DisplayObjectContainer : DisplayObject
    {
        // Fields
        public List<DisplayObject> children = new List<DisplayObject>();

        // Methods
        public void addChild(DisplayObject child)
        {
            child.parent = this;
            this.children.Add(child);
        }

        public T getChildByName<T>(string name) where T : DisplayObject
        {
            return this.children.Find(c => c.name == name) as T;
        }
    }

    public class Stage : DisplayObjectContainer
    {
    }

    public class MovieClip : DisplayObjectContainer
    {
        // Fields
        public int currentFrame = 1;
        public int totalFrames = 1;

        // Methods
        public MovieClip()
        {
        }

        /// Builds "path/file.swf:symbol" from the lines of file.swf.txt: a symbol at the left edge,
        /// its children two spaces further in, each "name", "name FRAMES" or "name text".
        public MovieClip(string symbol)
        {
            string[] path = symbol.Split(':');
            List<DisplayObjectContainer> parents = new List<DisplayObjectContainer> { this };
            bool inSymbol = false;
            base.name = path[1];
            // Reads the clip tree from a text file beside the program, where uniSWF loads the
            // movie from its exported swf asset; a symbol absent from the file leaves the clip
            // with no children.
            foreach (string line in File.ReadLines(Path.Combine(AppContext.BaseDirectory, Path.GetFileName(path[0]) + ".txt")))
            {
                string[] words = line.Trim().Split(' ');
                int depth = (line.Length - line.TrimStart().Length) / 2;
                if (words[0].Length == 0 || words[0].StartsWith("#"))
                {
                    continue;
                }
                if (depth == 0)
                {
                    inSymbol = words[0] == path[1];
                    continue;
                }
                if (!inSymbol)
                {
                    continue;
                }
                DisplayObject child = words.Length > 1 && words[1] == "text" ? new TextField() : new MovieClip { totalFrames = words.Length > 1 ? int.Parse(words[1]) : 1 };
                child.name = words[0];
                parents[depth - 1].addChild(child);
                parents.RemoveRange(depth, parents.Count - depth);
                parents.Add(child as DisplayObjectContainer);
            }
        }

        public void gotoAndStop(int frame)
        {
            this.currentFrame = Math.Clamp(frame, 1, this.totalFrames);
        }
    }

    public class MovieClipOverlayCameraBehaviour : MonoBehaviour
    {
        // Fields
        public Stage stage = new Stage();

        // Methods
        public virtual void Update()
        {
            // Only advances tweens and draws nothing, where uniSWF renders the stage over the
            // camera.
            this.OnUpdate();
        }

        public virtual void OnUpdate()
        {
            Tweener.Tick();
        }
    }

    public class InteractiveMovieClipBehaviour : MonoBehaviour
    {
        // Fields
        public MovieClip movieClip = new MovieClip();

        // Methods
        public virtual void Update()
        {
        }
    }
}

namespace pumpkin.text
{
    public class TextField : pumpkin.display.DisplayObject
    {
        // Fields
        public string text = string.Empty;
    }
}

namespace pumpkin.ui
{
    public static class ScreenUtils
    {
        // Methods
        public static void center(pumpkin.display.Stage stage, pumpkin.display.DisplayObject clip)
        {
            clip.x = Screen.width / 2f;
            clip.y = Screen.height / 2f;
        }
    }
}

namespace pumpkin.tweener
{
    public static class Tweener
    {
        // Fields
        private static List<(object target, string field, float to, float start, float time, float? from)> tweens = new List<(object, string, float, float, float, float?)>();
        private static int lastFrame = -1;

        // Methods
        public static Hashtable Hash(params object[] args)
        {
            Hashtable hash = new Hashtable();
            for (int i = 0; i < args.Length; i += 2)
            {
                hash[args[i]] = args[i + 1];
            }
            return hash;
        }

        public static void addTween(object target, Hashtable args)
        {
            float start = Time.time + Convert.ToSingle(args["delay"] ?? 0f);
            foreach (DictionaryEntry entry in args)
            {
                if ((string)entry.Key != "time" && (string)entry.Key != "delay")
                {
                    tweens.Add((target, (string)entry.Key, Convert.ToSingle(entry.Value), start, Convert.ToSingle(args["time"] ?? 1f), null));
                }
            }
        }

        /// Moves every tween on to the frame's time, once a frame however many stages call it.
        internal static void Tick()
        {
            if (lastFrame == Time.frameCount)
            {
                return;
            }
            lastFrame = Time.frameCount;
            for (int i = 0; i < tweens.Count; i++)
            {
                var tween = tweens[i];
                if (Time.time >= tween.start)
                {
                    var field = tween.target.GetType().GetField(tween.field);
                    float from = tween.from ?? (float)field.GetValue(tween.target);
                    field.SetValue(tween.target, from + (tween.to - from) * Math.Min(1f, (Time.time - tween.start) / tween.time));
                    tweens[i] = (tween.target, tween.field, tween.to, tween.start, tween.time, from);
                }
            }
            tweens.RemoveAll(tween => Time.time - tween.start >= tween.time);
        }
    }
}
