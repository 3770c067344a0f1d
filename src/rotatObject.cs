/*
 * Spins the object after each Update by a fixed Euler step per frame, not scaled by time.
 */
using UnityEngine;

public class rotatObject : MonoBehaviour
{
		public Vector3 speedDirections;
		
		void LateUpdate ()
		{
				gameObject.transform.Rotate (speedDirections);
		}
}
