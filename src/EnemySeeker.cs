/*
 * Steers EnemyMovement along a path to the Player: when the Player's position changes it asks
 * BuildNavMesh for a new route, and each frame it sets the current waypoint as the movement
 * target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class EnemySeeker : MonoBehaviour
{	
	public Transform target;
	public float myTimer = 0.5f;
	
	public List<Vector3> route = new List<Vector3>();
	Vector3 lastDestination;
	Vector3 targetPosition;
	public int routePos;
	EnemyMovement movement;
	
	void Awake()
	{
		movement = GetComponent<EnemyMovement>();
	}
		
	void Update()
	{
		targetPosition = GameObject.FindWithTag("Player").transform.position;
		
		if(targetPosition != lastDestination)
		{
			lastDestination = targetPosition;
			StartCoroutine(GetPath());
		}
		
		//Update Movement
		StartCoroutine(updateRoute());			
	}

	IEnumerator GetPath()
	{
		BuildNavMesh.instance.SeekPath(transform.position, targetPosition, delegate(IEnumerable<Vector3> path) {
			// A null path leaves the previous route and routePos in place.
			if(path == null) return;
			
			route.Clear();
			route.AddRange(path);
			
			
			// Following restarts at the first waypoint of the new route.
			routePos = 0;
		});
		
		yield return new WaitForSeconds(0);
	}

	IEnumerator updateRoute()
	{	
		//Draw route.
		if(route.Count > 0)
		{
			Vector3 last = route[0];
			// Draws each segment between consecutive waypoints; the first line has zero length.
			foreach(Vector3 step in route)
			{
				Debug.DrawLine(last, step, Color.blue);
				last = step;
			}
		}
		
		//Follow Route.
		if (routePos < route.Count) 
		{
			movement.targetPosition = route[routePos];
			
			float distance = Vector3.Distance(route[routePos], transform.position);
			// The distance includes height; within 1.6 units the next waypoint is taken, and after
			// the last one the target stays there.
			if (distance < 1.6) 
			{
				routePos++;	
			}
		}
		
		yield return new WaitForSeconds(0);
	}

}
