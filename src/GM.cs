using UnityEngine;

/// <summary>
/// Race manager on A_Manager: the dead, pause and mute flags the other scripts read, this race's
/// coins, and the Revive and Game Over buttons after a crash.
/// </summary>
public class GM : MonoBehaviour
{
    public static bool dead;
    public static bool pause;
    public static bool mute;
    public ProgressBarCoins coinBar;
    public AudioClip coinSound;
    GameObject player;
    int gems;

    void Start()
    {
        // Statics survive level changes, so each race starts alive and unpaused.
        dead = false;
        pause = false;
        mute = PlayerPrefs.GetInt("audioLis") != 1;
        player = GameObject.Find("player");
    }

    void Update()
    {
        // Back key on Android maps to Escape.
        if (Input.GetKeyUp(KeyCode.Escape) && !dead)
        {
            pause = !pause;
        }
    }

    public void sendGem(Vector3 position)
    {
        gems++;
        coinBar.SendCall();
        if (!mute)
        {
            AudioSource.PlayClipAtPoint(coinSound, position);
        }
    }

    public void Accident()
    {
        dead = true;
    }

    void OnGUI()
    {
        if (!dead)
        {
            return;
        }
        if (GUI.Button(new Rect(Screen.width / 2 - 200, Screen.height / 2 - 50, 190, 100), "Revive"))
        {
            Time.timeScale = 1;
            player.GetComponent<Player>().playerSaved();
        }
        if (GUI.Button(new Rect(Screen.width / 2 + 10, Screen.height / 2 - 50, 190, 100), "Game Over"))
        {
            int score = (int)player.transform.position.z;
            PlayerPrefs.SetInt("score", score);
            if (score > PlayerPrefs.GetInt("hScore"))
            {
                PlayerPrefs.SetInt("hScore", score);
            }
            PlayerPrefs.SetInt("gems", gems);
            PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + gems);
            Application.LoadLevel("gameOver");
        }
    }
}
