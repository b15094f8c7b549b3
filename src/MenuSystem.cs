/*
 * Shows a launch screen loaded from a SWF symbol and fades it in. On a logo click it fades the
 * screen out and hands over to the MenuMain component on the same object. The static menuSystem
 * clip and Instance are set in Start, so they are valid only after Start runs. Mouse input on the
 * clip is turned on after the fade-in and off as the fade-out starts.
 */
using System;
using pumpkin.display;
using pumpkin.events;
using pumpkin.tweener;
using UnityEngine;

public class MenuSystem : MovieClipOverlayCameraBehaviour
{
    // Fields
    public static MovieClip menuSystem;
    public MovieClip logo;
    public MovieClip bg_color;
    public AudioClip[] buttonClips;

    // Methods
    public void Start()
    {
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Instance = this;
        menuSystem = new MovieClip("uniSWF/Examples/common/swf/menu.swf:launch_screen");
        base.stage.addChild(menuSystem);
        pumpkin.ui.ScreenUtils.center(base.stage, menuSystem);
        // Scale follows screen height against an 800-pixel design, e.g. a screen 1600 pixels tall
        // gives a scale of 2.
        float scale = Screen.height / 800f;
        menuSystem.scaleX = menuSystem.scaleY = scale;
        this.logo = menuSystem.getChildByName<MovieClip>("logo");
        this.bg_color = menuSystem.getChildByName<MovieClip>("bg_color");
        menuSystem.alpha = 0f;
        this.logo.addEventListener(pumpkin.events.MouseEvent.CLICK, this.loadMenu);
        base.StartCoroutine(this.showMenuIn());
    }

    private void loadMenu(CEvent e)
    {
        base.StartCoroutine(this.showMenuOut());
    }

    public void showMenu()
    {
        base.StartCoroutine(this.showMenuIn());
    }
    // Properties
    public static MenuSystem Instance { get; private set; }

    private System.Collections.IEnumerator showMenuOut()
    {
        menuSystem.mouseEnabled = false;
        Tweener.addTween(menuSystem, Tweener.Hash("alpha", 0f, "time", 0.5f, "delay", 0f));
        // Waits for the 0.5 s fade to end before MenuMain takes over.
        yield return new WaitForSeconds(0.5f);
        base.GetComponent<MenuMain>().showMenu();
    }

    private System.Collections.IEnumerator showMenuIn()
    {
        Tweener.addTween(menuSystem, Tweener.Hash("alpha", 1f, "time", 1f, "delay", 0f));
        // Input is re-enabled only after the 1 s fade-in has had time to finish.
        yield return new WaitForSeconds(1);
        menuSystem.mouseEnabled = true;
    }
    public Color GetRandomBgColor() {
        // Random.value lies in 0..1 inclusive, so each index 0..7 is as likely; exactly 1 wraps round
        // to 0.
        float rand = UnityEngine.Random.value * 8;
        Color[] colorChoice = { Color.white, Color.red, Color.blue, Color.magenta, Color.gray, Color.green, Color.cyan, Color.yellow };
        return colorChoice[(int)rand % 8];
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }
}
