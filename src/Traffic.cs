/*
 * Moves an oncoming vehicle along its local z axis at 3 units per second; a hit by an object
 * tagged "missile" destroys both, with a sound and a short-lived effect.
 */
using UnityEngine;

public class Traffic : MonoBehaviour
{
    private Vector3 velocity;
    private float speed = -3f;
    public AudioClip blastSound;
    public GameObject blastEffect;

    private void LateUpdate()
    {

        // Traffic holds still while the game is paused or over, except in scene index 0, where it
        // always moves.
        if (!GM.pause && !GM.dead)
        {
            transform.Translate(this.velocity * Time.deltaTime);
        }
        else if (Application.loadedLevel == 0)
        {
            transform.Translate(this.velocity * Time.deltaTime);
        }
    }

    private void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "missile")
        {
            Destroy(col.gameObject);
            AudioSource.PlayClipAtPoint(blastSound, transform.position);
            GameObject expGM = Instantiate(blastEffect, transform.position, Quaternion.identity) as GameObject;
            // The blast effect copy removes itself after 1.5 seconds.
            Destroy(expGM, 1.5f);
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        this.velocity.z = this.speed;
    }
}
