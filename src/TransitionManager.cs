/*
 * Fades a full-screen black overlay away at startup: iTween drives blackAlpha from its start value
 * to 0 over 1.7 s after a 0.2 s delay, and OnGUI redraws the texture with that alpha on each GUI
 * pass.
 */
using UnityEngine;

public class TransitionManager : MonoBehaviour
{
    // Fields
    public Texture2D blackTexture;
    public float audioLevel;
    public float blackAlpha = 1f;
    // Methods
    public static TransitionManager Instance { get; private set; }
    private void Start()
    {
        iTween.ValueTo(base.gameObject, iTween.Hash("from", this.blackAlpha, "to", 0, "onupdate", "blackAlphaUpdate", "time", 1.7f, "easetype", iTween.EaseType.easeInOutCubic, "delay", 0.2f));
    }

    private void blackAlphaUpdate(float val)
    {
        // Called by name from iTween on each tween step.
        this.blackAlpha = val;
    }

    private void audioLevelUpdate(float val)
    {
        audio.volume = audioLevel = val;
    }

    private void OnGUI()
    {
        Color white = Color.white;
        white.a = this.blackAlpha;
        GUI.color = white;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackTexture);
    }
}
