using UnityEngine;

/// <summary>
/// Registers a tooltip at Start. On player contact, if below maxPotions, it adds to the inventory,
/// removes its tooltip, plays a sound and destroys itself.
/// </summary>
public class PotionPickup : MonoBehaviour {
	public bool isHealth;
	
	public float myboxWidth;
	public float myboxHeight;
	public string myboxText;
	
	private int tempCheck;
	
	public AudioClip potionPickupSound;
	
	private LootGUI GUIData = new LootGUI();
	
	// Use this for initialization
	void Start () 
	{
		// A LootToolTip must be on the main camera, or Start fails.
		LootToolTip myLootControl = Camera.main.GetComponent<LootToolTip>();
		
		GUIData.boxHeight = myboxHeight;
		GUIData.boxWidth = myboxWidth;
		GUIData.boxText = myboxText;
		GUIData.thisLootObject = this.gameObject;
		
		myLootControl.spawnedLoot.Add(GUIData);
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// OnTriggerStay lets a player standing on the potion pick it up as soon as there is room.
	/// </summary>
	void OnTriggerStay(Collider other)
	{
		if(other.transform.tag == "Player")
		{
			Inventory playerInventory = other.GetComponent<Inventory>();
			
			//Add the potion to the playerInventory
			if(isHealth)
			{
				// At the cap nothing happens and the potion stays.
				if(playerInventory.numHealthPotions < playerInventory.maxPotions)
				{
					playerInventory.numHealthPotions++;
					
					//Removes it from the loot GUI
					LootToolTip myLootControl = Camera.main.GetComponent<LootToolTip>();
					
					while(tempCheck < myLootControl.spawnedLoot.Count)
					{	
						//If we found the exact node that was colliding in the list
						if(myLootControl.spawnedLoot[tempCheck] == GUIData)
						{
							//Play pickup sound
							AudioSource.PlayClipAtPoint(potionPickupSound, transform.position);
							
							myLootControl.spawnedLoot.RemoveAt(tempCheck);
							
							//Changes the number so it goes to the end and stops searching
							tempCheck = 501;
							
							//Delete the potion object
							Destroy(this.gameObject);
							//Deactivated too, so no later physics step this frame picks it up again
							gameObject.SetActive(false);
						}
						else
						{
							//Keep searching if it wasn't found so far
							tempCheck++;
						}
					}
				}
			}
			else
			{
				if(playerInventory.numManaPotions < playerInventory.maxPotions)
				{
					playerInventory.numManaPotions++;
					
					//Removes it from the loot GUI
					LootToolTip myLootControl = Camera.main.GetComponent<LootToolTip>();
					
					int count = 0;	
					while(count < myLootControl.spawnedLoot.Count)
					{
						//If we found the exact node that was colliding in the list
						if(myLootControl.spawnedLoot[count] == GUIData)
						{
							//Play pickup sound
							AudioSource.PlayClipAtPoint(potionPickupSound, transform.position);
							
							myLootControl.spawnedLoot.RemoveAt(count);
							
							//Changes the number so it goes to the end and stops searching
							count = 501;
							
							//Delete the potion object
							Destroy(this.gameObject);
							//Deactivated too, so no later physics step this frame picks it up again
							gameObject.SetActive(false);
						}
						else
						{
							count++;
						}
					}
				}
			}
		}		
	}
}
