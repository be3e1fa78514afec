/*
 * Each frame slides the object toward targetPosition unless standStill is set, then turns it
 * toward the way it moved; EnemySeeker sets the target and EnemyStats sets standStill.
 */
using UnityEngine;

public class EnemyMovement : MonoBehaviour
{
	public Vector3 targetPosition;
	public float speed = 8;
	Vector3 lastPosition;
	public bool standStill;
	
	void Awake()
	{
		standStill = false;
		targetPosition = transform.position;
		lastPosition = transform.position;
	}
	
	void Update()
	{
		if(standStill == false)
		{
			Move();
		}
	}
	
	void LateUpdate()
	{
		Rotate();
	}
	
	void Move()
	{
	    // Height is kept, so only x and z follow the target.
	    transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetPosition.x, transform.position.y, targetPosition.z), speed * Time.deltaTime);
	}
	
	void Rotate()
	{
		Vector3 current = transform.position - lastPosition;
		if (current == Vector3.zero) return;
		
		Quaternion q = Quaternion.LookRotation(current, Vector3.up);
		// Zeroing x and z keeps the turn about the vertical axis.
		q.x = 0;
		q.z = 0;
		transform.rotation = Quaternion.Lerp(transform.rotation, q, Time.deltaTime * 10); 
		
		lastPosition = transform.position;
	}
}
