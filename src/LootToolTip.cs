using UnityEngine;
using System.Collections;

public class LootGUI
{
	public float boxWidth;
	public float boxHeight;
	public string boxText; //ugh, C# doesn't like inline struct declarations, so it needs its own class as far as I can tell
	
	public GameObject thisLootObject;
			
}

public class LootToolTip : MonoBehaviour {
	
	/// <summary>
	/// Entries are added by PotionPickup.Start and removed on pickup, so each entry's object should
	/// still exist.
	/// </summary>
	public ArrayList spawnedLoot = new ArrayList();
	
	public GameObject Target;
	public float heightAboveObject;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnGUI()
	{
		foreach(LootGUI GUIData in spawnedLoot)
		{
			// Uses this object's own camera component. PotionPickup registers with the LootToolTip
			// on Camera.main.
			Vector3 textPos = camera.WorldToScreenPoint(GUIData.thisLootObject.transform.position + Vector3.up * heightAboveObject);
			// GUI y runs top-down while screen points run bottom-up, so y is flipped. The box is
			// centred horizontally on the loot.
			GUI.Box(new Rect(textPos.x - GUIData.boxWidth/2, Screen.height - textPos.y, GUIData.boxWidth, GUIData.boxHeight), GUIData.boxText);
		}
	}
}
