/*
 * Copies the rendered screen into a texture and opens the Android share sheet with it.
 * ScreenCapture only sets a flag. The pixels are read in OnPostRender, after the camera has
 * finished drawing, so this component has to sit on a camera.
 */
using UnityEngine;

public class CaptureAndShare : MonoBehaviour 
{
	private bool _capture;
	public void ScreenCapture()
	{
		_capture = true;
		
	}
	public void OnPostRender()
	{
		if(_capture)
		{
			
			Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
			tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false);
			tex.Apply();
			if (Application.loadedLevelName == "networkedScene") {
				AndroidSocialGate.StartShareIntent("Car Simulator 2015", "I Got V$ 5000 By Winning This Race in Game Car Simulator 2015: https://store.example/developer/studio ", tex, string.Empty);
			}
			else{	
				AndroidSocialGate.StartShareIntent("Car Simulator 2015", "Hey! Friends I am playing this new game, its new car stunt - Car Simulator 2015: https://store.example/developer/studio ", tex, string.Empty);

			}
			_capture = false;
		}
	}
}
