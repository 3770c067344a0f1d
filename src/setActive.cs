using UnityEngine;

public class setActive : MonoBehaviour {

	float tm;
	public float time=2f;
	bool sa=true;
	void Awake()
	{
		tm=0;
		sa=true;
	}
	// Update is called once per frame
	void Update () {
		// The object deactivates after time seconds. It then stops receiving Update, so the
		// counter halts.
		if(tm>=time)
		{
			if(sa)
			{
				gameObject.SetActive(false);
            }
		}
		else if(tm<time)
		{
			tm+=Time.deltaTime;
		}
	}
	
	
}
