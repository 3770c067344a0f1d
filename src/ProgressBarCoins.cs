/*
 * Grows a coin progress bar made of two GUITextures. Another script calls SendCall per coin to
 * raise the target width, and Update eases the drawn fill toward that target. When the fill
 * reaches within 10 pixels of the empty bar's width, it resets and plays a short animation under
 * the main camera. Both bars are centred horizontally through their pixelInset rects.
 */
using UnityEngine;

public class ProgressBarCoins : MonoBehaviour
{
    public GUITexture emptyProgress;
    public GUITexture fillProgress;
    public Rect FullProgressPosition;
    public Rect EmptyProgressPosition;
    public GameObject fullAnimation;
    public AudioClip fullSound;
    public float perCoinNumber;
    public int totalCoins;
    public float currentProgress;
    public float oldProgress;
    public float totalProgress;
    public float persentFactor;
    public bool isApply;

    float sw;
    float sh;

    // Use this for initialization
    void Start()
    {
        sw = Screen.width;
        sh = Screen.height;
        // An x of minus half the width centres each inset on its GUITexture's position; y is half
        // the screen height minus the bar height.
        FullProgressPosition.x = -FullProgressPosition.width / 2;
        FullProgressPosition.y = sh / 2 - FullProgressPosition.height;
        EmptyProgressPosition.x = -EmptyProgressPosition.width / 2;
        EmptyProgressPosition.y = sh / 2 - EmptyProgressPosition.height;
        fillProgress.pixelInset = FullProgressPosition;
        emptyProgress.pixelInset = EmptyProgressPosition;
    }

    public void SendCall()
    {
        // Pixels per percent of the empty bar: a 300-pixel bar gives 3, so the bar counts as full
        // at 300 - 10 = 290 pixels.
        persentFactor = EmptyProgressPosition.width / 100;
        oldProgress = currentProgress;
        // If the bar is already near full, the animation plays and counting restarts from one
        // coin, with the drawn width set to 10.
        if(totalProgress >= persentFactor * 100 - 10)
        {
            ShowAnimation();
            totalCoins = 0;
            totalProgress = 10;
            totalCoins ++;
        }
        else
        {
            totalCoins++;
        }
            // Target width is coins times perCoinNumber times the pixel factor; with perCoinNumber
            // 10 and factor 3, two coins give 60 pixels.
            currentProgress = totalCoins * perCoinNumber * persentFactor;
            isApply = true;
    }

    void Update()
    {
        if(isApply)
        {
            // The easing rate is scaled by the pixel factor, so wider bars fill faster.
            totalProgress = Mathf.Lerp(totalProgress, currentProgress, Time.deltaTime * persentFactor);
            if(totalProgress >= persentFactor * 100 - 10)
            {
                totalProgress = 0;
                totalCoins = 0;
                currentProgress = 0;
                ShowAnimation();
            }
            FullProgressPosition.width = totalProgress;
            FullProgressPosition.x = -FullProgressPosition.width / 2;
            fillProgress.pixelInset = FullProgressPosition;
            // Lerp only approaches its target, so easing stops once the fill is within one
            // percent's worth of pixels.
            if(totalProgress >= currentProgress - persentFactor)
            {
                isApply = false;
            }
        }
    }

    void ShowAnimation()
    {
        GameObject expGM = Instantiate(fullAnimation, fullAnimation.transform.position, Quaternion.identity) as GameObject;
        expGM.transform.parent = Camera.main.transform;
        expGM.SetActive(true);
        Destroy(expGM, 1);
    }

    void OnGUI()
    {
    }
}
