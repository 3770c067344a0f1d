/*
 * Bends the road by animating the "_QOffset" vector shared by every material in materials. While
 * racing, a timer picks a random new direction every changingTime seconds. Update then moves x
 * toward plus or minus 30 and y toward plus or minus 20 at speed units per second, and writes the
 * result to all materials. Pause, death or an unfinished countdown freeze the bend. The player's
 * speed chooses faster, more frequent changes while boosting.
 */
using UnityEngine;

public class RoadCurves : MonoBehaviour {
	
	public Material[] materials;
	public enum MovingDirection
	{
		Left,
		Right,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
	public MovingDirection CurrentDirection;
	
	public float speed = 5F;
	public int changingTime = 5;
	
	public Vector4  angle; 
	public bool StopChanging = false;
	public float timer;
	public Vector4 newAngle = new Vector4(0,0,0,0);
	// Use this for initialization
	void Start () 
	{
		
		CurrentDirection = MovingDirection.Left;
		// The starting bend is read from materials[1], so the array needs at least two entries.
		newAngle = materials[1].GetVector("_QOffset"); 
	}
	
	/// <summary>
	/// Retries with the current direction; this and GenerateDirection call each other until a
	/// different index is drawn.
	/// </summary>
	void Regenerate()
	{
		print("Regenerate Called");
		GenerateDirection(CurrentDirection);
	}
	void GenerateDirection(MovingDirection oldDir)
	{
		print("Called With Direction Of " + CurrentDirection.ToString());
		// Each direction maps to an index from 1 to 6, matching the cases of the second switch.
		int oldIndex = 0;
		switch (oldDir) 
		{
		case MovingDirection.Left:
			oldIndex = 1;
			break;
		case MovingDirection.Right:
			oldIndex = 2;
			break;
		case MovingDirection.TopLeft:
			oldIndex = 3;
			break;
		case MovingDirection.TopRight:
			oldIndex = 4;
			break;
		case MovingDirection.BottomLeft:
			oldIndex = 5;
			break;
		case MovingDirection.BottomRight:
			oldIndex = 6;
			break;
		default:
			break;
		}
		// The integer Random.Range excludes its maximum, so this draws 0 to 6. A 0 maps to Left
		// like 1 does, so Left comes up more often and can be chosen again while already current.
		int newIndex = Random.Range(0,7);
		if(newIndex == oldIndex)
		{
			Regenerate();
		}
		else
		{
			MovingDirection newDirection = MovingDirection.Left;
			switch (newIndex) 
			{
			case 0:
				newIndex = 1;
				newDirection = MovingDirection.Left;
				break;
			case 1:
				newDirection = MovingDirection.Left;
				break;
			case 2:
				newDirection = MovingDirection.Right;
				break;
			case 3:
				newDirection = MovingDirection.TopLeft;
				break;
			case 4:
				newDirection = MovingDirection.TopRight;
				break;
			case 5:
				newDirection = MovingDirection.BottomLeft;
				break;
			case 6:
				newDirection = MovingDirection.BottomRight;
				break;
			case 7:
				newIndex = 6;
				newDirection = MovingDirection.BottomRight;
				break;
			default:
				break;
			}
			CurrentDirection = newDirection;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Any of pause, the countdown not finished, or death stops both the timer and the bend
		// animation.
		if(GM.pause || !oneTwoThree.isGo)
		{
			StopChanging = true;
		}
		else if(GM.dead)
		{
			StopChanging = true;
		}
		else if(oneTwoThree.isGo)
		{
			StopChanging = false;
		}
		
		// The bike's speed is 15 when boosting and 10 when coasting. Boosting gives bend speed 12
		// with a change every 8 seconds; coasting gives 8 every 12 seconds. The player is looked
		// up by name on every frame.
		if(GameObject.Find("player").GetComponent<Player>().speed > 10)
		{
			speed = 12;
			changingTime = 8;
		}
		else if(GameObject.Find("player").GetComponent<Player>().speed <= 11)
		{
			speed = 8;
			changingTime = 12;
		}
		
		if(!StopChanging)
		{
			if (timer < changingTime) 
			{
				timer += Time.deltaTime;	
			}
			else
			{
				timer = 0;
				GenerateDirection(CurrentDirection);
			}
			
			// Left and Right also steer y back toward 0 and bounce: Left turns to Right below -30,
			// and Right turns to Left at 30 or more. The four diagonal directions stop near their
			// corner and hold there until the timer picks again.
			switch (CurrentDirection) 
			{
			case MovingDirection.Left:
				if(newAngle.y > 0)
				{
					// Stepping by a fixed amount can overshoot 0, so y may wobble around zero by
					// up to one step per frame.
					newAngle.y -= Time.deltaTime * speed;
				}
				else if(newAngle.y < 0)
				{
					newAngle.y += Time.deltaTime * speed;
				}
				if(newAngle.x > -30)
				{
					newAngle.x -= Time.deltaTime * speed;
				}
				else if(newAngle.x < -30)
				{
					CurrentDirection = MovingDirection.Right;
				}
				break;
			case MovingDirection.Right:
				if(newAngle.y > 0)
				{
					newAngle.y -= Time.deltaTime * speed;
				}
				else if(newAngle.y < 0)
				{
					newAngle.y += Time.deltaTime * speed;
				}
				if(newAngle.x < 30)
				{
					newAngle.x += Time.deltaTime * speed;
				}
				else if(newAngle.x >= 30)
				{
					CurrentDirection = MovingDirection.Left;
				}
				break;
			case MovingDirection.TopLeft:
				if(newAngle.x > -30)
				{
					newAngle.x -= Time.deltaTime * speed;
				}
				if(newAngle.y < 20)
				{
					newAngle.y += Time.deltaTime * speed;
				}
				break;
			case MovingDirection.TopRight:
				if(newAngle.x < 30)
				{
					newAngle.x += Time.deltaTime * speed;
				}
				if(newAngle.y < 20)
				{
					newAngle.y += Time.deltaTime * speed;
				}
				break;
			case MovingDirection.BottomLeft:
				if(newAngle.x > -30)
				{
					newAngle.x -= Time.deltaTime * speed;
				}
				if(newAngle.y > -20)
				{
					newAngle.y -= Time.deltaTime * speed;
				}
				break;
			case MovingDirection.BottomRight:
				if(newAngle.x < 30)
				{
					newAngle.x += Time.deltaTime * speed;
				}
				if(newAngle.y > -20)
				{
					newAngle.y -= Time.deltaTime * speed;
				}
				break;
			default:
				break;
			}
			
			angle = newAngle;
			// The same vector goes to every material, so all road pieces bend together.
			for(int i = 0; i < materials.Length; i++)
			{
				materials[i].SetVector("_QOffset", angle);
			}
		}
	}
}
