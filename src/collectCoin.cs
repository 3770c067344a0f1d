/*
 * Collects a coin by distance rather than by collision. Each frame it measures the distance to
 * "player". Within 0.3 units, it reports its position once to GM.sendGem, jumps 3 units ahead in
 * z, floats upward, and is destroyed after 3 seconds.
 */
using UnityEngine;

public class collectCoin : MonoBehaviour {
	private GameObject player;
	private GameObject gm;
	private float distance;
	private bool collected;
	private bool destroy;
	private Vector3 destroyPosition;
	
	private void Awake()
	{
		this.player = GameObject.Find("player");
		this.gm = GameObject.Find("A_Manager");
	}
	
	private void Update()
	{
		if(destroy)
		{
			// LerpAngle from y toward y + 5 moves y by 5 times the rate, so it rises about 15
			// units per second.
			destroyPosition.y = Mathf.LerpAngle(destroyPosition.y,
			                                    destroyPosition.y + 5,
			                                    Time.deltaTime * 3);
			transform.position = destroyPosition;
		}
		this.distance = Vector3.Distance(this.player.transform.position, transform.position);
		if (this.distance < 0.3f && !this.collected)
		{
			// collected guards against reporting the same coin more than once.
			this.collected = true;
			this.gm.GetComponent<GM>().sendGem(transform.position);
			destroyPosition = new Vector3(transform.position.x, transform.position.y, transform.position.z + 3);
			destroy = true;
			Destroy(gameObject, 3);
		}
	}
}
