using UnityEngine;

/// <summary>
/// On the main camera. Casts the ray through the mouse onto the walkable layers into hit2, which
/// SpellObjectScript reads to turn cones. Over the ground it moves the player's Strike aimer to the
/// point, turns the Cone aimer toward it, and a right click sends the player there.
/// </summary>
public class AimerScript : MonoBehaviour
{
	public RaycastHit hit2;
	
	LayerMask mask;
	
	void Start()
	{
		mask = (1 << 8) | (1 << 9);
	}
	
	void Update()
	{
		Ray ray = camera.ScreenPointToRay(Input.mousePosition);
		if(Physics.Raycast(ray, out hit2, 100000f, mask))
		{
			GameObject player = GameObject.FindWithTag("Player");
			SpellCast spells = player.GetComponent<SpellCast>();
			
			spells.Strike_Aimer.transform.position = hit2.point;
			// Turns on the horizontal plane only, at the aimer's own height.
			spells.Cone_Aimer.transform.LookAt(new Vector3(hit2.point.x, spells.Cone_Aimer.transform.position.y, hit2.point.z));
			
			if(Input.GetMouseButtonDown(1))
			{
				player.GetComponent<Movement>().targetPosition = hit2.point;
			}
		}
	}
}
