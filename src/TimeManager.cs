/*
 * Runs a clock screen built from a SWF symbol. An intro sequence fades in the logo, background and
 * clock hands. Every frame, LateUpdate sets the hour and minute hands and a text readout from the
 * system time. An options panel holds three toggles: show the text time, choose 12- or 24-hour
 * text, and switch a background object off for night mode. The toggle handlers only flip flags and
 * frames, and LateUpdate reads those flags each frame; Start must run first, since it finds every
 * child clip by name and sets all starting alphas.
 */
using System;
using System.Collections;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;

public class TimeManager : MovieClipOverlayCameraBehaviour {
    public static MovieClip movieClip;
    public MovieClip hourmc;
    public MovieClip minutemc;
    public MovieClip secondsmc;
    public AudioClip introSound;
	public AudioClip fadeSound;
	public AudioClip changeTimeSound;
    public MovieClip logo;
    public MovieClip background;
	public AudioClip toggleOnSound;
    public AudioClip toggleOffSound;
	
    public GameObject colorBgObject;
    public bool hour12 = true;
    public bool hour24;
    public TextField timetxt;
    public bool isTimeVisible;
    public bool isNight;
    public static MovieClip timebox;
    public MovieClip item1;
    public MovieClip item2;
    public MovieClip item3;
    public MovieClip item4;
    public MovieClip options;
    public MovieClip timeToggle;
    public MovieClip clockToggle;
    public MovieClip nightToggle;
    public MovieClip backBtn;
    public MovieClip optionsBtn;
	
    /// <summary>
    /// Set in Start; null before that runs.
    /// </summary>
    public static TimeManager Instance { get; private set; }
    
	void Start() {
        Instance = this;
		
        movieClip = new MovieClip("uniSWF/Examples/common/swf/menu.swf:time_screen");
        stage.addChild(movieClip);

        movieClip.x = Screen.width /2;
        movieClip.y = Screen.height /2;
        // Scale follows screen height against a 700-pixel design, e.g. a screen 1050 pixels tall
        // gives 1.5.
        float scale = Screen.height /700f;
        movieClip.scaleX = movieClip.scaleY = scale;

        timebox = movieClip.getChildByName<MovieClip>("timebox");
        timetxt = timebox.getChildByName<TextField>("txt");
        background = movieClip.getChildByName<MovieClip>("bg");
        logo = movieClip.getChildByName<MovieClip>("logotitle");
        hourmc = movieClip.getChildByName<MovieClip>("time_hour");
        minutemc = movieClip.getChildByName<MovieClip>("time_minute");
		options = movieClip.getChildByName<MovieClip>("options");
		item1 = options.getChildByName<MovieClip>("item1");
		item2 = options.getChildByName<MovieClip>("item2");
		item3 = options.getChildByName<MovieClip>("item3");
		item4 = options.getChildByName<MovieClip>("item4");
		timeToggle = options.getChildByName<MovieClip>("timeToggle");
		clockToggle = options.getChildByName<MovieClip>("clockToggle");
		nightToggle = options.getChildByName<MovieClip>("nightToggle");
		backBtn = options.getChildByName<MovieClip>("backBtn");
		
		optionsBtn = movieClip.getChildByName<MovieClip >("optionsBtn");
		// The options button opens the panel and the back button closes it; each toggle flips its
		// own setting.
		optionsBtn.addEventListener( pumpkin.events.MouseEvent.MOUSE_UP, setOptionsEvent);
		
		backBtn.addEventListener( pumpkin.events.MouseEvent.MOUSE_UP, setTimeEvent);
		
		timeToggle.addEventListener( pumpkin.events.MouseEvent.MOUSE_UP, setTimeToggle);
		clockToggle.addEventListener( pumpkin.events.MouseEvent.MOUSE_UP, setClockToggle);
		nightToggle.addEventListener( pumpkin.events.MouseEvent.MOUSE_UP, setNightToggle);

        // Every element below begins transparent and is revealed by StartApp or ShowOptions; panel
        // input stays off until ShowOptions finishes.
        optionsBtn.alpha = 0;
        options.mouseEnabled = false;
	

		// Frame 1 is the off look and frame 2 the on look, which the toggle handlers switch
		// between.
		timeToggle.gotoAndStop(1);
		clockToggle.gotoAndStop(1);
		nightToggle.gotoAndStop(1);
		
        item1.alpha = 0;
        item2.alpha = 0;
        item3.alpha = 0;
        item4.alpha = 0;
		
        timeToggle.alpha = 0;
        clockToggle.alpha = 0;
        nightToggle.alpha = 0;
		
		backBtn.alpha = 0;
		
        hourmc.alpha = 0;
        minutemc.alpha = 0;
        logo.alpha = 0;

        StartCoroutine(StartApp());

    }
	
    public void setTimeEvent(pumpkin.events.CEvent e){
        audio.PlayOneShot(fadeSound);
        StartCoroutine(HideOptions());
    }
	
    public void setOptionsEvent(pumpkin.events.CEvent e){
        audio.PlayOneShot(changeTimeSound);
        StartCoroutine(ShowOptions());
    }
	
    public void setTimeToggle(pumpkin.events.CEvent e){
		if(!isTimeVisible) {
			audio.PlayOneShot(toggleOnSound);
           timeToggle.gotoAndStop(2);
		   isTimeVisible = true;
		}
		
		else if(isTimeVisible) {
		    audio.PlayOneShot(toggleOffSound);
           timeToggle.gotoAndStop(1);
		   isTimeVisible = false;
		}
    }
	
    public void setClockToggle(pumpkin.events.CEvent e){
		// hour12 and hour24 are kept opposite; if both are false, neither branch runs and a click
		// has no effect.
		if(hour12) {
		    audio.PlayOneShot(toggleOnSound);
		   clockToggle.gotoAndStop(2);
		   hour12 = false;
		   hour24 = true;
		}
		
		else if(hour24) {
		    audio.PlayOneShot(toggleOffSound);
		   clockToggle.gotoAndStop(1);
		   hour12 = true;
		   hour24 = false;
		}
    }

	
    public void setNightToggle(pumpkin.events.CEvent e){
		if(!isNight) {
		    audio.PlayOneShot(toggleOnSound);
           nightToggle.gotoAndStop(2);
		   isNight = true;
		   // Night mode hides the renderer of colorBgObject; turning night mode off shows it
		   // again.
		   colorBgObject.renderer.enabled = false;
		}
		
		else if(isNight) {
		    audio.PlayOneShot(toggleOffSound);
           nightToggle.gotoAndStop(1);
		   isNight = false;
		    colorBgObject.renderer.enabled = true;
		}
    }

    IEnumerator ShowOptions(){	
		// The options button fades out and stops taking clicks before the 0.5 s background
		// fade-in, so it can't be pressed again mid-sequence.
		pumpkin.tweener.Tweener.addTween(optionsBtn, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .2f, "delay", 0f));
		optionsBtn.mouseEnabled = false;
		
        pumpkin.tweener.Tweener.addTween(background, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", 0f));
        yield return new WaitForSeconds(.5f);

        
        // Items appear 0.2 s apart, and each toggle shares one item's delay (item2 with
        // timeToggle, item3 with clockToggle, item4 with nightToggle); the back button starts last
        // at 1 s.
        pumpkin.tweener.Tweener.addTween(item1, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay",0f));
        pumpkin.tweener.Tweener.addTween(item2, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", .2f));
        pumpkin.tweener.Tweener.addTween(item3, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", .4f));
        pumpkin.tweener.Tweener.addTween(item4, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", .6f));
        
        pumpkin.tweener.Tweener.addTween(timeToggle, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", .2f));
        pumpkin.tweener.Tweener.addTween(clockToggle, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", .4f));
        pumpkin.tweener.Tweener.addTween(nightToggle, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", .6f));
        pumpkin.tweener.Tweener.addTween(backBtn, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", .5f, "delay", 1f));
        
        yield return new WaitForSeconds(1);

        // Panel input turns on 1 s after the staggered fades start, while the back button's fade
        // still runs until 1.5 s.
        options.mouseEnabled = true;
    }
    IEnumerator HideOptions(){
        // Hiding runs in reverse: item4 and the back button go first, item1 and timeToggle go last
        // at 0.6 s, and the background fades from 1 s to 2 s.
        pumpkin.tweener.Tweener.addTween(background, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", 1f, "delay", 1f));
        
        pumpkin.tweener.Tweener.addTween(item1, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay",0.6f));
        pumpkin.tweener.Tweener.addTween(item2, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", 0.4f));
        pumpkin.tweener.Tweener.addTween(item3, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", 0.2f));
        pumpkin.tweener.Tweener.addTween(item4, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", 0f));
        
        pumpkin.tweener.Tweener.addTween(timeToggle, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", .6f));
        pumpkin.tweener.Tweener.addTween(clockToggle, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", .4f));
        pumpkin.tweener.Tweener.addTween(nightToggle, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", .2f));
        pumpkin.tweener.Tweener.addTween(backBtn, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", 0f));
        
        yield return new WaitForSeconds(2);
		
        // After the 2 s wait, the options button returns to its dimmed 0.3 alpha, and clicks move
        // from the panel back to it.
        pumpkin.tweener.Tweener.addTween(optionsBtn, pumpkin.tweener.Tweener.Hash( "alpha", .3f, "time", .2f, "delay", 0f));
		optionsBtn.mouseEnabled =true;
		options.mouseEnabled = false;
        
    }
	

    /// <summary>
    /// Timeline from start: intro sound at 0.5 s, logo in over 1 s, logo out at 3 s, background out
    /// at 4 s, hour hand in at 5 s. At 6 s the minute hand fades in, and the options button reaches
    /// 0.3 alpha between 7 s and 7.5 s.
    /// </summary>
    IEnumerator StartApp() {
        yield return new WaitForSeconds(.5f);
        audio.PlayOneShot(introSound);
        pumpkin.tweener.Tweener.addTween(logo, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", 1f, "delay", 0f));
        yield return new WaitForSeconds(2.5f);
        pumpkin.tweener.Tweener.addTween(logo, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", .5f, "delay", 0f));
        audio.PlayOneShot(changeTimeSound);
		
        yield return new WaitForSeconds(1f);	
        pumpkin.tweener.Tweener.addTween(background, pumpkin.tweener.Tweener.Hash( "alpha", 0f, "time", 1f, "delay", 0f));
        Debug.Log("Fading Background out");
		yield return new WaitForSeconds(1f);
		
		Debug.Log("Fading in Clock");
		audio.PlayOneShot(changeTimeSound);
        pumpkin.tweener.Tweener.addTween(hourmc, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", 1f, "delay", 0f));
        yield return new WaitForSeconds(1);
		
        		
        pumpkin.tweener.Tweener.addTween(optionsBtn, pumpkin.tweener.Tweener.Hash( "alpha", .3f, "time", .5f, "delay", 1f));
		audio.PlayOneShot(fadeSound);

        pumpkin.tweener.Tweener.addTween(minutemc, pumpkin.tweener.Tweener.Hash( "alpha", 1f, "time", 1f, "delay", 0f));
    }
    void Update() {
		// Escape, which Unity also reports for the Android back key, quits the app; base.Update is
		// still called every frame.
		if (Input.GetKeyDown(KeyCode.Escape)){
		Application.Quit();
		}
        base.Update();
    }

	void LateUpdate () {
		
        if (System.DateTime.Now.Hour == 12) {
            hourmc.gotoAndStop(12);
        }else if (System.DateTime.Now.Hour == 24){
            hourmc.gotoAndStop(12);
			
		}else{
            // (h+11)%12+1 maps the hour to frames 1..12, e.g. 0 gives 12, 15 gives 3 and 23 gives
            // 11.
            hourmc.gotoAndStop((System.DateTime.Now.Hour+11)%12+1);
		}
		
		
        // Frames are 1-based, so minutes 0..59 select frames 1..60.
        minutemc.gotoAndStop(System.DateTime.Now.Minute+1);
		
		// The time box is shown or hidden every frame from isTimeVisible, so setTimeToggle only
		// has to flip the flag.
		if (isTimeVisible) {
			timebox.alpha = 1;
		}
		else if (!isTimeVisible) {
			timebox.alpha = 0;
		}
		
		if (hour24){
			// "H:mm" is 24-hour and "h:mm" is 12-hour without a leading zero, e.g. 15:07 shows
			// "15:07" or "3:07"; with both flags false the text is left unchanged.
			timetxt.text = System.DateTime.Now.ToString("H:mm");
		}
		else if (hour12) {
			timetxt.text = System.DateTime.Now.ToString("h:mm");
		}
   	}
}
