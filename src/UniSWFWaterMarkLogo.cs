/*
 * Draws a texture faintly in the bottom-right screen corner, inset by padding pixels, on every GUI
 * repaint.
 */
using UnityEngine;

public class UniSWFWaterMarkLogo : MonoBehaviour {
	public Texture		m_SplashLogo;             // visuals
	protected float m_LastLogoClick = 0.0f;
	public float padding = 10;
	
	void OnGUI()
	{		
		/////////       Logo Overlay            /////
	

		// where will the logo be?
		Rect lLogoRect = new Rect( Screen.width - m_SplashLogo.width - padding, Screen.height - m_SplashLogo.height - padding, m_SplashLogo.width, m_SplashLogo.height );

		// OnGUI also runs for layout and input events, so drawing only on Repaint avoids extra
		// draws.
		if( Event.current.type.Equals (EventType.Repaint) ) 
		{
			Graphics.DrawTexture(lLogoRect, m_SplashLogo, new Rect(0,0,1,1),0,0,0,0,new Color(0.5f,0.5f,0.5f,0.25F));
		}	
	}
}
