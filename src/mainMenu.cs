/*
 * Main menu scene. Start finds the AudioPlayer, resets the time scale, writes default preferences
 * when "gems" is missing, and either starts the ad units or shows an interstitial. OnGUI draws the
 * background and three screen-proportional buttons: play loads "playerSelect" and shows a waiting
 * box, one shows a loaded interstitial, and one quits. Escape plays the button sound and shows the
 * exit interstitial.
 */
using UnityEngine;

public class mainMenu : MonoBehaviour
{
    public static int guiDep = 1;
    public bool buttonView;
    public Texture background;
    public Texture info;
    public GUIStyle pleaseWait;
    private bool loadingB;
    public GUISkin skin;
    private AudioPlayer audioPlayer;
    private Rect bgRect = new Rect(-Screen.width / 2, -Screen.height / 2, Screen.width, Screen.height);
    private GameObject bg;
    private bool exitAd;

    private void OnGUI()
    {
        GUI.depth = 0;
        float scW = Screen.width;
        float scH = Screen.height;

        GUI.DrawTexture(new Rect(0, 0, scW, scH), background);

        // When buttonView is set, the default skin draws the buttons; otherwise the assigned skin
        // does.
        if (this.buttonView)
        {
            GUI.skin = null;
        }
        else
        {
            GUI.skin = this.skin;
        }

        if (GUI.Button(new Rect(scW / 2.7f, scH / 3.78f, scW / 3.67f, scH / 2.17f), string.Empty))
        {
            Application.LoadLevel("playerSelect");
            this.audioPlayer.playSound("button");
            this.loadingB = true;
        }

        if (GUI.Button(new Rect(scW / 2.21f, scH / 1.3f, scW / 8.56f, scH / 6.16f), string.Empty))
        {
            if (NewAdmob.Admob.Interstitial.IsLoaded())
            {
                NewAdmob.Admob.ShowInterstitial();
            }
            this.audioPlayer.playSound("button");
        }

        if (GUI.Button(new Rect(scW / 70.1f, scH / 44.5f, scW / 8.56f, scH / 6.16f), string.Empty))
        {
            Application.Quit();
            this.audioPlayer.playSound("button");
        }
        if (this.loadingB)
        {
            GUI.Box(new Rect(Screen.width / 2f - 75f, Screen.height / 2f - 75f, 150f, 150f), string.Empty, this.pleaseWait);
        }
    }

    private void Start()
    {
        if (this.audioPlayer == null)
        {
            this.audioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayer>();
        }
        Time.timeScale = 1;
        // The defaults block does not write "gems" itself, so it runs on each Start until some
        // other code stores that key.
        if (!PlayerPrefs.HasKey("gems"))
        {
            PlayerPrefs.SetInt("playerNum", 1);
            PlayerPrefs.SetInt("audioLis", 1);
            PlayerPrefs.SetInt("coins", 0);
            PlayerPrefs.SetInt("score", 0);
            PlayerPrefs.SetInt("hScore", 0);
            PlayerPrefs.SetString("bike2", "lock");
            PlayerPrefs.SetString("bike3", "lock");
        }
        // Within the first 10 seconds after launch the banner and interstitial are started; later
        // returns to the menu show an interstitial instead.
        if (Time.realtimeSinceStartup < 10f)
        {
            NewAdmob.Admob.BannerStart("ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID");
            NewAdmob.Admob.InterstitialStart("ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID");
        }
        else
        {
            NewAdmob.Admob.ShowInterstitial();
        }
    }

    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            this.audioPlayer.playSound("button");
            NewAdmob.Admob.ShowExitInterstitial();
        }
    }
}
