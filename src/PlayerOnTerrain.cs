using UnityEngine;

public class PlayerOnTerrain : MonoBehaviour {
	
	public float raycastHeight;
	public float raycastLength;
	
	public float extraHeight;
	
	private LayerMask mask;
	
	// Use this for initialization
	void Start () 
	{	
		//Set layermask to only affect the walkable layers
		mask = 1 << 8;
		mask = mask + (1 << 9);
	}
	
	// Update is called once per frame
	void Update () 
	{
		//Cast a ray down from the player position
		//and if the ray hits the terrain, set the position
		//of the player to the point where it cast the hit
		
		//Have to put a "Vector3.up * raycastHeight" or else the ray is too low
		//and hits objects you don't want it to
		
		RaycastHit raypoint;
        // The ray starts raycastHeight above the pivot and must hit within raycastLength. On a
        // miss, y is left unchanged.
        if(Physics.Raycast(transform.position + (Vector3.up * raycastHeight), Vector3.down, out raypoint, raycastLength, mask))
		{
			// extraHeight lifts the pivot above the hit point.
			transform.position = new Vector3(transform.position.x, raypoint.point.y + extraHeight, 
			transform.position.z);
		}
	}
}
