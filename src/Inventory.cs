using UnityEngine;

public class Inventory : MonoBehaviour {
	/// <summary>
	/// Counts are floats. PotionPickup caps both at maxPotions.
	/// </summary>
	public float numHealthPotions;
	public float numManaPotions;
	public float maxPotions;
	
	public float numOfGems;
	public float[] gemInventory;
	
	public GameObject healthDrinkPrefab;
	public GameObject manaDrinkPrefab;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		//If the player press a number, pick one of their items and use it
		//Health
		if(Input.GetKeyDown(KeyCode.Alpha1))
		{
			// Drinking spawns the drink prefab as a child of the player, and the prefab carries
			// the effect. The count drops only when a potion was available.
			if(numHealthPotions > 0)
			{
				//Summon the potion prefab, then parent it to the player
				GameObject drop = Instantiate(healthDrinkPrefab, transform.position, transform.rotation) as GameObject;
				drop.transform.parent = this.gameObject.transform;
				
				numHealthPotions--;
			}
			else
			{
				Debug.Log("No more health potions left!");
			}
		}
		
		//Mana
		if(Input.GetKeyDown(KeyCode.Alpha2))
		{
			// Same as health: the mana drink prefab is spawned under the player, and the count
			// drops only if one was left.
			if(numManaPotions > 0)
			{
				//Summon the potion prefab, then parent it to the player
				GameObject drop = Instantiate(manaDrinkPrefab, transform.position, transform.rotation) as GameObject;
				drop.transform.parent = this.gameObject.transform;
				
				numManaPotions--;
			}
			else
			{
				Debug.Log("No more mana potions left!");
			}
		}
		
	}
}
