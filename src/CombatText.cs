using UnityEngine;

/// <summary>
/// One damage number, made by EnemyStats.TakeDamage for each hit. It shows at Pos's place on screen,
/// floats upward and is destroyed a second later.
/// </summary>
public class CombatText : MonoBehaviour
{
	public GameObject enemy;
	public Vector3 Pos;
	float floatSpeed = 0.05f;
	float lifeTime = 1.0f;
	float timer;
	
	public void DisplayDamage(string damage, GameObject enemyObject)
	{
		guiText.text = damage;
		
		// GUIText position is in viewport units from 0 to 1, as for HealthBars.
		Vector3 textLocation = Camera.main.WorldToScreenPoint(Pos);
		transform.position = new Vector3(textLocation.x / Screen.width, textLocation.y / Screen.height, 0);
	}
	
	void Update()
	{
		transform.position += Vector3.up * floatSpeed * Time.deltaTime;
		
		timer += Time.deltaTime;
		if(timer >= lifeTime)
		{
			Destroy(gameObject);
		}
	}
}
