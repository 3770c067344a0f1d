/*
 * Hides its object once it has stayed active for time seconds of scaled frame time. The timer is
 * only reset in Awake, so an object that is turned back on hides again on its next frame.
 */
using UnityEngine;

public class setActive : MonoBehaviour {

	float timer;
	public float time=2f;
	bool canDeactivate=true;
	void Awake()
	{
		timer=0;
		canDeactivate=true;
	}
	// Update is called once per frame
	void Update () {
		if(timer>=time)
		{
			if(canDeactivate)
			{
				gameObject.SetActive(false);
            }
		}
		else if(timer<time)
		{
			timer+=Time.deltaTime;
		}
	}
	
	
}
