/*
 * Draws an invisible full-width button. Repeated presses open a code window whose entry either
 * stores a coin count or clears all saved preferences.
 */
using UnityEngine;

public class secretBox : MonoBehaviour
{
		int turn;
		bool showBox;
		public GUIStyle secretStyle;
		string openSecretCode="zarak";
		string heading = string.Empty;
		string text = string.Empty;
		/// <summary>
		/// Centred using the screen size when the component is created; later resolution changes do
		/// not move it.
		/// </summary>
		Rect windowRect=new Rect(Screen.width/2-200,Screen.height/2-200,400,200);
		string lockSecretCode="data";
		
		void OnGUI ()
		{
				if (showBox)
			{
						windowRect=GUI.Window (0,windowRect,dataWindow,"Put Code Here");	
						// Zeroing turn every frame the window shows makes the press count start
						// over after it closes.
						turn=0;
				}
				if(GUI.Button(new Rect(Screen.width/2-200,100,400,400),string.Empty,secretStyle))
				{
					
					// Presses raise turn from 0 to 5; the sixth press opens the window.
					if(turn<5)
					{
						turn++;
						}
					else
					{
						showBox=true;
					}
				}
		}
		void dataWindow (int windowsID)
		{
				if (GUI.Button (new Rect (windowRect.width - 45, 5, 40, 40), "X"))
			{
						showBox = false; 
				}
				
				GUI.Label (new Rect (0, 20, windowRect.width, 30), " Please Put Secret Code ");
				GUI.Label (new Rect (0, 40, windowRect.width, 30), heading);
				// TextField returns the edited string, so keeping it in a field preserves typing
				// across frames.
				text = GUI.TextField (new Rect (windowRect.width / 2f - 150, 60, 300, 40), text);
				if (GUI.Button (new Rect (windowRect.width / 2f - 100, windowRect.height - 65, 200, 60), "OK"))
			{
						if (text == openSecretCode)
						{
								PlayerPrefs.SetInt ("coins", 50000);
								showBox = false; 
								turn=0;
						}
						else if (text == lockSecretCode)
						{
								// This removes every saved key, including playerNum, which makes
								// playerSwitcher use index 1.
								PlayerPrefs.DeleteAll ();
								showBox = false;
								turn=0;
						}
						else
						{
								heading = " Please Provide A Legel Code";
						}
				}
		}
}
