/*
 * Bike selection screen. When isButtons is set, the arrow buttons slide the "Players" object
 * between two x positions with iTween over 1 second, switching current between 1 and 2. Race
 * stores current as "playerNum", loads "gamePlay" and plays the button sound if an AudioPlayer
 * exists. Escape returns to scene 0.
 */
using UnityEngine;


public class playerSelect : MonoBehaviour
{
    public float x;
    public float y;
    public float w;
    public float h;
    public GUIStyle selectStyle;
    public GUIStyle prevStyle;
    public GUIStyle nextStyle;
    public bool isButtons;
    private string player1;
    private string player2;
    private float pos1;
    private float pos2 = -13;
    private float pos3 = -26;
    private Vector3 playersPos;
    private GameObject players;
    private int current = 1;
    private AudioPlayer sound;
    private string heading = string.Empty;

    private void Start()
    {
        this.current = 1;
        this.players = GameObject.Find("Players");
        // The AudioPlayer is optional here; Race checks the reference before playing the sound.
        if (GameObject.Find("AudioPlayer")!= null)
        {
            this.sound = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
        }
    }

    private void Update()
    {

    }

    private void OnGUI()
    {
        float sh = Screen.height;
        float sw = Screen.width;

        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }

        if (this.isButtons)
        {
            if (GUI.Button(new Rect(10, Screen.height / 2 - 35, 100, 70), string.Empty, prevStyle))
            {
                // Both arrows call the same toggle, so either one swaps to the other bike.
                movePlayer(current, true);
            }
            if (GUI.Button(new Rect(Screen.width - 110, Screen.height / 2 - 35, 100, 70), string.Empty, nextStyle))
            {
                movePlayer(current, false);
            }
        }
        if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height - 100, 200, 50), "Race", this.selectStyle))
        {
            // Only values 1 and 2 are stored; movePlayer never sets current to anything else.
            if (current == 1)
            {
                PlayerPrefs.SetInt("playerNum", 1);
            }
            else if (current == 2)
            {
                PlayerPrefs.SetInt("playerNum", 2);
            }

            Application.LoadLevel("gamePlay");
            if (this.sound)
            {
                this.sound.playSound("button");
            }
        }
    }

    /// <summary>
    /// Toggles the shown bike: from 1 the row slides to x -13 and current becomes 2; from 2 it
    /// slides back to x 0 and current becomes 1. Any other value does nothing.
    /// </summary>
    void movePlayer(int cr, bool pre)
    {
        if (cr == 1)
        {
            current = 2;
            playersPos = players.transform.position;
            playersPos.x = pos2;
            iTween.MoveTo(players, playersPos, 1);
        }
        else if (cr == 2)
        {
            current = 1;
            playersPos = players.transform.position;
            playersPos.x = pos1;
            iTween.MoveTo(players, playersPos, 1);
        }
    }
}
