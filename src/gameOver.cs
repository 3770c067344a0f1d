/*
 * Game-over screen. Start loads score, high score, coins and xp from PlayerPrefs and shows an
 * interstitial ad. OnGUI draws three labels and two buttons. Play again loads "gamePlay", clearing
 * the stored xp once it has reached 100; the other button loads scene 0.
 */
using UnityEngine;

public class gameOver : MonoBehaviour
{
    public GUIStyle buttonStyle;

    public GUIStyle coinsScore;

    public GUIStyle xpStyle;

    public GUIStyle levelStyle;

    public GUIStyle playagn;

    private int gems;

    private int score;

    private int hScore;

    private float xp;

    private int level;

    private int currentLevel;

    private float gotXP;

    private float sh;

    private float sw;

    private void OnGUI()
    {
        // Restores normal time each GUI pass, undoing the 0.7 slowdown the crash handler sets.
        Time.timeScale = 1;

        GUI.Box(new Rect((Screen.width / 2) - 100, 90, 200, 50), "Coins: " + gems.ToString(), coinsScore);
        GUI.Box(new Rect((Screen.width / 2) - 100, 130, 200, 50), "Score: " + score.ToString(), coinsScore);
        GUI.Box(new Rect((Screen.width / 2) - 100, 170, 200, 50), "High Score: " + hScore.ToString(), coinsScore);

        // Button rects use the screen size cached in Start, not the current one.
        if (GUI.Button(new Rect(sw / 1.53f, sh / 1.72f, sw / 4.5f, sh / 7f), string.Empty, playagn))
        {
            Application.LoadLevel("gamePlay");
            if (xp >= 100f)
            {
                PlayerPrefs.SetFloat("xp", 0f);
            }
        }

        if (GUI.Button(new Rect(sw / 4.8f, sh / 1.72f, sw / 4.5f, sh / 7f), string.Empty, buttonStyle))
        {
            Application.LoadLevel(0);
        }
    }

    private void Start()
    {
        score = PlayerPrefs.GetInt("score");
        hScore = PlayerPrefs.GetInt("hScore");
        gems = PlayerPrefs.GetInt("gems");
        xp = PlayerPrefs.GetFloat("xp");
        sw = Screen.width;
        sh = Screen.height;
        NewAdmob.Admob.ShowInterstitial();
    }
}
