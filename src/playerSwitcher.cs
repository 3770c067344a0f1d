/*
 * Sets the textures of three shared materials at startup from a saved player number, which indexes
 * the body, halmet and bike texture arrays together, so the three arrays must line up by index.
 */
using UnityEngine;

public class playerSwitcher : MonoBehaviour 
{

	public Material bodyMaterial;
	public Material halmetMaterial;
	public Material bikeMaterial;
	public Texture[] bodyTextures;
	public Texture[] halmetTextures;
	public Texture[] bikeTextures;
	
	void Start ()
	{

				int playerNum = PlayerPrefs.GetInt ("playerNum");
				// GetInt returns 0 when the key is missing, so a zero or negative value falls back
				// to index 1.
				if (playerNum > 0) {
						bikeMaterial.mainTexture = bikeTextures [playerNum];
						bodyMaterial.mainTexture = bodyTextures [playerNum];
						halmetMaterial.mainTexture = halmetTextures [playerNum];
				} else {
						bikeMaterial.mainTexture = bikeTextures [1];
						bodyMaterial.mainTexture = bodyTextures [1];
						halmetMaterial.mainTexture = halmetTextures [1];
				}
	}
	
}
