/*
 * Drives the player's bike. Each frame after the countdown, while the game is neither paused nor
 * over, it moves the object by velocity. It reads the arrow keys on desktop, or touches and tilt
 * on Android, to choose boost or coast, and steps the engine pitch through five gears from the
 * speedo value. A collision with traffic while unshielded hides the body, spawns a wreck and an
 * explosion, plays the crash clip, calls GM.Accident and slows time. playerSaved undoes this and
 * grants a shield that Update removes after about three seconds. GM.dead, GM.pause, GM.mute,
 * oneTwoThree.isGo and the speedometer's speed are shared with other scripts.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float speed = 22f;
    /// <summary>
    /// Displayed speed value: it eases toward 100 while boosting and toward 15 while coasting,
    /// drives the gear pitch, and is copied to the speedometer each racing frame.
    /// </summary>
    public float speedo = 20f;
    public int gears = 1;
    public float gearFactor = 2f;
    public AudioClip normalSpeed;
    public AudioClip highSpeed;
    public AudioClip crash;
    public GameObject rareTyre;
    public GameObject rockets;
    Vector3 velocity;
    Vector3 smoothSideMov;
    /// <summary>
    /// Found in Start by the object name "SpeedoMeter"; a missing object or component fails there.
    /// </summary>
    speedo speedoMeter;
    public GameObject bodyIns;
    public GameObject shield;
    GameObject bodyInsClone;
    public GameObject body;
    /// <summary>
    /// Heading captured at the moment of the crash, so playerSaved can put the bike back facing the
    /// same way.
    /// </summary>
    Vector3 rotForSave;
    bool shielded;
    float shieldTime;
    /// <summary>
    /// Pitch thresholds for shifting out of gears 1 to 4; Update reads indexes 0 to 3, so it needs
    /// at least four entries.
    /// </summary>
    public float[] gearsValue;
    public GameObject fireExp;

    // Use this for initialization
    void Start()
	{
        // Forward motion is velocity.z per second; Update keeps it in step with speed while racing.
        velocity.z = speed;
        speedoMeter = GameObject.Find ("SpeedoMeter").GetComponent<speedo>();
        // Sound stays on only when the stored "audioLis" value is exactly 1; a missing key reads
        // as 0 and mutes.
        if(PlayerPrefs.GetInt("audioLis") == 1)
        {
            audio.mute = false;
        }
        else
        {
            audio.mute = true;
            audio.Stop();
        }
    }
    
    /// <summary>
    /// Revives the player after a crash: it drops the wreck clone, shows the real body, clears the
    /// dead and pause flags, reloads the looping engine clip, and turns the shield on so Update's
    /// three-second grace timer starts.
    /// </summary>
    public void playerSaved()
	{
        speed = 15f;
        Destroy(bodyInsClone);
        body.SetActive(true);
        GM.dead = false;
        GM.pause = false;
        transform.eulerAngles = rotForSave;
        audio.clip = normalSpeed;
        audio.loop = true;
        shielded = true;
        shield.SetActive(true);
	}
    // Update is called once per frame
    void Update()
	{
        // shielded is the post-revive grace period; shieldTime counts up to just over 3 seconds,
        // then the shield turns off.
        if(shielded)
		{
            if(shieldTime > 3)
			{
                shieldTime = 0;
                shielded = false;
                shield.SetActive(false);
			}
            else
			{
                shieldTime += Time.deltaTime;
			}
		}
        if (!GM.dead && oneTwoThree.isGo && !GM.pause)
		{
            // Speed is resynced here before the branches below change it, so a new boost or coast
            // speed only moves the bike from the next frame on.
            velocity.z = speed;
            speedoMeter.speed = speedo;
            if (Application.platform != RuntimePlatform.Android)
            {
                transform.Translate(velocity * Time.deltaTime);
                if (Input.GetKey (KeyCode.UpArrow))
                {
                    speed = 15;
                    rockets.SetActive (true);
                    // Example: speedo 30, speed 15, gearFactor 2 gives pitch 1. Once pitch passes
                    // gearsValue[0], the gear becomes 2, pitch resets to 1 and the factor rises to
                    // 2.5, which lowers later pitches. The else-if chain allows at most one shift
                    // per frame. In gear 5 the factor stays 3.5, and pitch is set to gearsValue[3]
                    // only in the frame of the shift.
                    audio.pitch = speedo / speed / gearFactor;
					if (gears == 1 && (audio.pitch > gearsValue[0])) {
								gears = 2;
								audio.pitch = 1;
								gearFactor = 2.5f;
					}
					else if (gears == 2 && (audio.pitch > gearsValue[1])) {
							gears = 3;
							audio.pitch = 1;
							gearFactor = 3;
					}
					else if (gears == 3 && (audio.pitch > gearsValue[2])) {
				 			 gears = 4;
							 audio.pitch = 1;
							 gearFactor = 3.5f;
					}
					else if (gears == 4 && (audio.pitch > gearsValue[3])) {
							 gears = 5;
							 audio.pitch = gearsValue[3];
					} 
                    if(!GM.mute)
					{
						if(!audio.isPlaying)
						audio.Play();
					}
					// Boosting eases speedo toward 100 at a rate of 0.3 per second; coasting eases
					// it back toward 15 at 2 per second, so it falls much faster than it rises.
					speedo = Mathf.Lerp (speedo,100,0.3f * Time.deltaTime);
					rareTyre.transform.Rotate (new Vector3 (0, 0, -speed / 5));
                }
                else
                {
                    // Coasting drops back to gear 1 with factor 2, so the next boost starts the
                    // shift sequence over.
                    speed = 10;
                    rockets.SetActive (false);
                    audio.pitch = 1;
                    gears = 1;
                    gearFactor = 2;
                    if(!GM.mute)
                    {
                        if(!audio.isPlaying)
                        audio.Play();
                    }
                    speedo = Mathf.Lerp(speedo, 15, 2 * Time.deltaTime);
                    rareTyre.transform.Rotate (new Vector3 (0, 0, -speed / 5));
                }
                // Sideways motion is the negated horizontal axis times 3. The lean angles ease
                // toward the axis times speed at a rate of speed per second, so at boost speed 15
                // the lean is both deeper and quicker than at 10.
                velocity.x = -Input.GetAxis("Horizontal") * 3;
                smoothSideMov.z = Mathf.LerpAngle(smoothSideMov.z, Input.GetAxis("Horizontal") * speed, Time.deltaTime * speed);
                smoothSideMov.y = Mathf.LerpAngle(smoothSideMov.y, -Input.GetAxis("Horizontal") * speed, Time.deltaTime * speed);
                transform.eulerAngles = smoothSideMov;
            }
            else
            {
                transform.Translate(velocity * Time.deltaTime);
                // One or two touches boost and zero touches coast; three or more touches match
                // neither block, so speed, gear and pitch keep last frame's values.
                if (Input.touchCount == 1 || Input.touchCount == 2) {
                    speed = 15;
                    rockets.SetActive (true);
                    audio.pitch = speedo / speed / gearFactor;
					if (gears == 1 && (audio.pitch > gearsValue[0])) {
								gears = 2;
								audio.pitch = 1;
								gearFactor = 2.5f;
					}
					else if (gears == 2 && (audio.pitch > gearsValue[1])) {
							gears = 3;
							audio.pitch = 1;
							gearFactor = 3;
					}
					else if (gears == 3 && (audio.pitch > gearsValue[2])) {
				 			 gears = 4;
							 audio.pitch = 1;
							 gearFactor = 3.5f;
					}
					else if (gears == 4 && (audio.pitch > gearsValue[3])) {
							 gears = 5;
							 audio.pitch = gearsValue[3];
					} 
                    if(!GM.mute)
					{
						if(!audio.isPlaying)
						audio.Play();
					}
					speedo = Mathf.Lerp (speedo,100,0.3f * Time.deltaTime);
                }
                if (Input.touchCount == 0) {
                    speed = 10;
                    rockets.SetActive (false);
                    audio.pitch = 1;
                    gears = 1;
                    gearFactor = 2;
                    if(!GM.mute)
                    {
                        if(!audio.isPlaying)
                        audio.Play();
                    }
                    speedo = Mathf.Lerp(speedo, 15, 2 * Time.deltaTime);
                }
                // Tilt steers on Android: a tilt of 0.5 targets a lean of -17.5 degrees and gives
                // a sideways velocity of 2.5.
                float x = Input.acceleration.x;
                smoothSideMov.z = Mathf.LerpAngle(smoothSideMov.z, -x * 35, Time.deltaTime * 4.5f);
                transform.eulerAngles = smoothSideMov;
                velocity.x = x * 5;
            }
        }
    }
    void OnCollisionEnter(Collision obj)
    {
        // Only objects tagged "traffic" count, and while the revive shield is up they are ignored
        // entirely.
        if(obj.gameObject.CompareTag("traffic"))
        {
            if(!shielded)
            {
                rotForSave = transform.eulerAngles;
                body.SetActive(false);
                // The wreck is placed half a unit up with up to 0.5 of random sideways offset, and
                // is kept so playerSaved can destroy it.
                bodyInsClone = Instantiate(bodyIns, new Vector3(transform.position.x + Random.Range(-0.5f, 0.5f), transform.position.y + 0.5f, transform.position.z), Quaternion.identity) as GameObject;
                GameObject expGM = Instantiate(fireExp,transform.position,Quaternion.identity) as GameObject;
            	expGM.SetActive(true);
            	// The explosion copy removes itself after 2 seconds.
            	Destroy(expGM,2);
                if(!GM.mute)
                {
                    // Pitch is reset so the last gear's pitch does not distort the crash clip;
                    // looping is turned off so it plays once.
                    audio.pitch = 1;
                    audio.clip = crash;
                    audio.loop = false;
                    if(!audio.isPlaying)
                    audio.Play();
                }
                GameObject.Find("A_Manager").GetComponent<GM>().Accident();
                // Time runs at 0.7 until something sets it back; speedo is zeroed and pushed
                // straight to the meter here.
                Time.timeScale = 0.7f;
                speedo = 0;
                speedoMeter.speed = speedo;
            }
            }    
        }
}
