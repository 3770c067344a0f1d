/*
 * Runs the race countdown. Update counts up from 1, shows the rounded value, and at a value above
 * 3 shows "GO!", sets isGo and clears the text half a second later. Player and RoadCurves wait on
 * isGo before moving.
 */
using System.Collections;
using UnityEngine;

public class oneTwoThree : MonoBehaviour
{
    /// <summary>
    /// Static so other scripts can read it without a reference; Start clears it because static
    /// values outlive scene reloads.
    /// </summary>
    public static bool isGo = false;
    public GUIText guiT;
    public int time;
    private float counter = 1f;

    private IEnumerator clearText()
    {
        yield return new WaitForSeconds(0.5f);
        this.guiT.text = string.Empty;
    }

    private void Start()
    {
        isGo = false;
        this.guiT.text = "1";
    }

    private void Update()
    {
        if (!isGo)
        {
            this.counter += Time.deltaTime;
            // counter starts at 1, so text shows 1, 2, 3 and GO comes about 2.5 seconds in once
            // rounding reaches 4.
            this.time = Mathf.RoundToInt(this.counter);
            this.guiT.text = this.time.ToString();
            if (this.time > 3)
            {
                this.guiT.text = "GO!";
                // Started by name, so the string must match the coroutine method.
                StartCoroutine("clearText");
                isGo = true;
            }
        }
    }
}
