using UnityEngine;

public class offsetChanger : MonoBehaviour
{
    public float scrollSpeed = 0.5F;
	
	// Update is called once per frame
	void Update ()
	{
        // Offset grows with game time without wrapping, so the texture scrolls endlessly.
        float offset = Time.time * scrollSpeed;
        renderer.material.mainTextureOffset = (new Vector2(offset, 0F));
	}
}
