/*
 * Moves the object toward targetPosition across the ground plane at speed units per second, then
 * in LateUpdate turns it to face the way it moved.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
	public Vector3 targetPosition;
	public float speed = 10;

	Vector3 lastPosition;

	void Awake()
	{
		targetPosition = transform.position;
		lastPosition = transform.position;
	}

	void Update()
	{
			Move();
	}

	void LateUpdate()
	{
		Rotate();
	}

	void Move()
	{
		transform.position = Vector3.MoveTowards(transform.position, new Vector3(targetPosition.x, transform.position.y, targetPosition.z), speed * Time.deltaTime);
	}

	
	void Rotate()
	{
		Vector3 current = transform.position - lastPosition;
		if (current == Vector3.zero) return;
		

		Quaternion q = Quaternion.LookRotation(current, Vector3.up);
		q.x = 0;
		q.z = 0;
		// Lerp by deltaTime times 10 turns only part way each frame, so turns ease in.
		transform.rotation = Quaternion.Lerp(transform.rotation, q, Time.deltaTime * 10); 
		
		lastPosition = transform.position;
	}
}
