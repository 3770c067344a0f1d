/*
 * Draws a full-screen background and one screen-proportional back button that loads scene 0 and
 * plays the "button" sound.
 */
using UnityEngine;

public class credits : MonoBehaviour {
	public float x;

	public float y;

	public float w;

	public float h;

	public GUIStyle backButton;

	public Texture background;
	
	private void Start()
	{
	}
	
	private void OnGUI()
	{
		float scH = Screen.height;
		float scW = Screen.width;
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),background);
		// Rect sizes are fractions of the screen: on a 1280-pixel-wide screen, x is about 298 and
		// the width about 696.
		if (GUI.Button(new Rect(scW / 4.29f, scH / 1.17f, scW / 1.84f, scH / 10.83f), string.Empty, this.backButton))
		{
			Application.LoadLevel(0);
			GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>().playSound("button");
		}
	}
}
