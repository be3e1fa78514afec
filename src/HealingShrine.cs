using UnityEngine;

public class HealingShrine : MonoBehaviour {
	
	public GameObject healingPrefab;
	public float delayTime;
	
	private float delayTimer;
	private bool hasTriggered;

	// Use this for initialization
	void Start () {
	
		hasTriggered = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(hasTriggered)
		{
			delayTimer += Time.deltaTime;
			// One potion spawns delayTime seconds after entry, then the shrine re-arms for the
			// next entry.
			if(delayTimer >= delayTime)
			{
				//Summon the potion prefab
				Instantiate(healingPrefab, transform.position, transform.rotation);
				
				hasTriggered = false;
			}
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		// Entries during a pending spawn are ignored, so at most one potion per delay.
		if(other.tag == "Player" && !hasTriggered)
		{
			hasTriggered = true;
			delayTimer = 0;
		}
	}
}
