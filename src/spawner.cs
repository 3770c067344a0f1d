/*
 * Repeatedly spawns random prefabs 55 units ahead of a reference object's z, under
 * parentTransform. A one-time start coroutine may wait, finds the reference, then runs a loop that
 * waits waitTime, spawns, and restarts itself. X comes from a fixed lane list when isInLine is
 * set, otherwise from a continuous range.
 */
using UnityEngine;
using System.Collections;

public class spawner : MonoBehaviour
{		
		public	bool isInLine;
		public	float[] xPositions;
		public	GameObject[] objects;
		public	float waitTime;
		public	float xMinusPosition;
		public	float xPlusPosition;
		public	float yPosition;
		public	Transform zPositionObject;
		public	Transform parentTransform;
		public	bool autoZ=true;
		void Start ()
		{
				StartCoroutine ("DelayedStart");
		}
		IEnumerator DelayedStart()
		{	
				// Scene 0 starts spawning at once; any other scene waits 4 seconds first.
				if (Application.loadedLevel != 0)
					yield return new WaitForSeconds (4);
				if (autoZ)
					zPositionObject = GameObject.Find ("car 1").transform;
				StartCoroutine ("generateObject");
				StopCoroutine ("DelayedStart");
		}
		IEnumerator generateObject ()
		{
				yield return new WaitForSeconds (waitTime);
				if (isInLine)
			{
						// While GM.pause or GM.dead is set, nothing spawns, except in scene 0,
						// which spawns regardless.
						if (!GM.pause && !GM.dead)
				{
								// The integer Random.Range excludes its maximum, so each prefab
								// and lane can be picked. With the reference at z 100, objects
								// appear at z 155.
								GameObject spawned = Instantiate (objects [Random.Range (0, objects.Length)], new Vector3 (xPositions [Random.Range (0, xPositions.Length)], yPosition, zPositionObject.position.z + 55), Quaternion.identity) as GameObject;
								spawned.transform.parent = parentTransform; 
						} else if (Application.loadedLevel == 0)
				{
								GameObject spawned = Instantiate (objects [Random.Range (0, objects.Length)], new Vector3 (xPositions [Random.Range (0, xPositions.Length)], yPosition, zPositionObject.position.z + 55), Quaternion.identity) as GameObject;
								spawned.transform.parent = parentTransform; 
						}
				} else
			{
						if (!GM.pause && !GM.dead)
				{
								// The float Random.Range includes both ends of the range.
								GameObject spawned = Instantiate (objects [Random.Range (0, objects.Length)], new Vector3 (Random.Range (xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + 55), Quaternion.identity) as GameObject;
								spawned.transform.parent = parentTransform; 
						} 
			else if (Application.loadedLevel == 0)
				{
								GameObject spawned = Instantiate (objects [Random.Range (0, objects.Length)], new Vector3 (Random.Range (xMinusPosition, xPlusPosition), yPosition, zPositionObject.position.z + 55), Quaternion.identity) as GameObject;
								spawned.transform.parent = parentTransform; 
						}
				}
				// Each pass starts a fresh copy by name. The waitTime delay repeats even when a
				// pass spawns nothing.
				StartCoroutine ("generateObject");
		}
}
