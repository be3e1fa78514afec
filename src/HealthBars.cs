/*
 * Keeps a GUITexture bar over its enemy on screen, with its width set to the enemy's health
 * fraction, and destroys the bar once the enemy is gone.
 */
using UnityEngine;

public class HealthBars : MonoBehaviour 
{
	public GameObject enemy;
	Vector3 textLocation;
	float scrollUp = .001f;
	// Use this for initialization
	void Start () 
	{	
		textLocation = Camera.main.WorldToScreenPoint(enemy.transform.position);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(enemy == null)
		{
			Destroy(gameObject);
			return;
		}
		textLocation = Camera.main.WorldToScreenPoint(enemy.transform.position);
		// Screen pixels become the 0 to 1 range the bar's position uses.
		textLocation.x /= Screen.width;
		textLocation.y /= Screen.height;
		transform.position = textLocation;
		
		float hp = enemy.GetComponent<EnemyStats>().healthCurrent;
		float maxHealth = enemy.GetComponent<EnemyStats>().healthMax;
		float fillAmount = hp/maxHealth;
		
		// 7500 of 15000 health gives a 20 pixel width out of 40.
		guiTexture.pixelInset = new Rect(0, 0, 40 * fillAmount, 5);
	}
}
