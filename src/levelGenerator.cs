/*
 * Recycles level segments from levels along the z axis. Entering "activeTrigger" places the next
 * segment one distance further on and activates it, wrapping from the last index back to 1, so
 * index 0 is never placed. Every "deActiveTrigger" after the first deactivates the current
 * segment. Update turns snow on while segment 2 or 3 is active, and rain after a 4-second delay
 * while segment 4 or 5 is active, so levels needs at least six entries.
 */
using UnityEngine;

public class levelGenerator : MonoBehaviour
{
	public float snowDelay = 4;
    public GameObject snow;
	public GameObject rain;
    private bool isRain;
    public bool isSnow;
    public GameObject[] levels;
    public float distance;
    private float zPosition;
    private Vector3 nextPosition;
    private int currentLevel;
    private int nextLevel;
    private bool deActiveTr;

    private void Start()
    {
        this.deActiveTr = false;
        this.currentLevel = 1;
        this.nextLevel = 1;
        // Start overwrites any inspector value for the segment spacing.
        this.distance = 361.875f;
    }

    private void Update()
    {
        if (this.levels[2].activeSelf || this.levels[3].activeSelf)
        {
            if (!this.isSnow)
            {
                this.isSnow = true;
                this.snow.SetActive(true);
            }
        }
        else if (this.isSnow)
        {
            this.isSnow = false;
            this.snow.SetActive(false);
        }
        if (this.levels[4].activeSelf || this.levels[5].activeSelf)
        {
        	 if (!this.isRain)
            {
                
                // The delay counts down only while a rain segment is active and rain is still off,
                // and it is reset to 4 when rain stops.
                if (snowDelay <= 0)
				{
                    this.isRain = true;
                    this.rain.SetActive(true);
				}
				else
				{
					snowDelay -= Time.deltaTime;
				}
            }
        }
        else if (this.isRain)
        {
            this.isRain = false;
            this.rain.SetActive(false);
            snowDelay = 4;
        }
    }

    private void OnTriggerEnter(Collider obj)
    {
        if (obj.gameObject.name == "activeTrigger")
        {
            // With six levels, nextLevel steps 2, 3, 4, 5; at 5 it wraps to 1 and currentLevel
            // becomes 5, the segment just left behind.
            if (this.nextLevel < this.levels.Length - 1)
            {
                this.nextLevel = this.nextLevel + 1;
                this.currentLevel = this.nextLevel - 1;
                this.changeLevel(this.nextLevel);
            }
            else
            {
                this.nextLevel = 1;
                this.currentLevel = this.levels.Length - 1;
                this.changeLevel(this.nextLevel);
            }
        }
        if (obj.gameObject.name == "deActiveTrigger")
        {
            // The first deactivate trigger only arms the flag, so no segment is switched off on
            // that pass.
            if (this.deActiveTr)
            {
                this.deActive(this.currentLevel);

            }
            else
            {
                this.deActiveTr = true;
            }
        }
    }

    private void changeLevel(int num)
    {
        // Positions accumulate: the first placement is at z 361.875 and the second at 723.75.
        this.zPosition = this.zPosition + this.distance;
        this.nextPosition = new Vector3(0f, 0f, this.zPosition);
        this.levels[num].transform.position = this.nextPosition;
        this.levels[num].SetActive(true);
    }

    private void deActive(int num)
    {
        this.levels[num].SetActive(false);
    }
}
