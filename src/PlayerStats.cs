using UnityEngine;

public class PlayerStats : MonoBehaviour
{
	public float playerHealth;
	public float playerMana;
	float currentHealth;
	float currentMana;
	float regenTimer;
	
	float level;
	float experience;
	float experienceToLevel;
	float talentPoints;
	
	float healthRegen;
	float manaRegen;
	float spellPower;
	float critChance;
	float cooldownReduction;
	float attunmentFire;
	float attunmentWater;
	float attunmentLightning;
	
	public float Intellect = 50;
	float Spirit = 50;
	float Precision = 50;
	float VItality = 50;
	public float Attunment = 50;
	
	public GameObject Enemy;
	void Update ()
	{
		// Stats are rebuilt from attributes every frame, so attribute changes apply at once.
		Setstats();
		
		regenTimer += Time.deltaTime;
		Regeneration();
		if(Input.GetKeyUp (KeyCode.Y)){
			SpawnEnemy();
		}
	}
	 
	void Setstats()
	{
		//Set Stats Based on Attributes
		playerHealth = 1000.0f + (VItality * 10.0f); 
		playerMana = 1000.0f + (Intellect * 10.0f);
		healthRegen = 50.0f + (playerHealth / 5.0f);
		manaRegen = 50.0f + (playerMana / 5.0f);
		spellPower = Intellect * 50.0f;
		critChance = Precision / 3.0f;
		cooldownReduction = Spirit / 50.0f;
		attunmentFire = Attunment;
		attunmentWater = Attunment;
		attunmentLightning = Attunment;
	}
	
	void Regeneration()
	{
		//regen check
		if(currentHealth < playerHealth || currentMana < playerMana) //if can regen
		{
			// Amounts are added every frame, not scaled by deltaTime. After 3 s without combat the
			// full amount is added, before that a fifth.
			if(regenTimer >= 3) //3 seconds passed, regen at 100%
			{
					currentHealth += healthRegen;
					currentMana += manaRegen;
					if(currentHealth > playerHealth) //if about to go over cap, set to max
					{
						currentHealth = playerHealth;
					}
					if(currentMana > playerMana)
					{
						currentMana = playerMana;
					}
			}
			else //in combat, 20% regen
			{
				currentHealth += healthRegen/5; 
				currentMana += manaRegen/5;
				if(currentHealth > playerHealth) //if about to go over cap, set to max
					{
						currentHealth = playerHealth;
					}
					if(currentMana > playerMana)
					{
						currentMana = playerMana;
					}
			}
		}
	}
	
	public void ExperienceGain(float amount)
	{
		experience = experience + amount;
		
		if(experience >= experienceToLevel)
		{
			LevelUp();	
		}
	}
	
	public void LevelUp()
	{
		
	}
	
	void InCombat()
	{
		// Restarts the 3 s wait before full regeneration.
		regenTimer = 0; //resets regen counter when we enter combat
	}

	
	///////Combat Calculator///////
	
	public float SpellDamage(float damage, string type, string element)
	{//calculates the attack value of any incoming reaction
	// An unrecognized type leaves this at 0, so the result is only the small random part.
	float typeDamage = 0; //Strike = 200% damage, Cone = 100%, Nova = 50%
	float elementAttunement = 0; //this attunment is used to increase whatever spell type you paid attunment to
		
	if(type == "Strike")
	{
			typeDamage = 2.0f;
	}
	else if (type == "Nova")
	{
			typeDamage = 0.5f;
	}
	else if (type == "Cone")
	{
			typeDamage = 1.0f;
	}
		
	if(element == "Fire")
	{
			elementAttunement = attunmentFire;
	}
	else if(element == "Water")
	{
			elementAttunement = attunmentWater;
	}
	else if(element == "Lightning")
	{
			elementAttunement = attunmentLightning;
	}
	
	float final;
	
	// critChance is a percent. The default 16.67 hits when the roll from 1 to 100 is below it.
	if(Random.Range(1.0f, 100.0f) < critChance)
	{
			// Example: 20 + 2500 + 50*10 = 3020. Strike doubles it to 6040, and a crit doubles it
			// again to 12080.
			final = ((damage + spellPower + (elementAttunement * 10)) * typeDamage) *2;
			// The float overload of Random.Range adds between 1 and a tenth of the total.
			final += Random.Range(1, final /10); //adds some randomness into the damage
	}
	else
	{
			final = ((damage + spellPower + (elementAttunement * 10)) * typeDamage) ;
			final += Random.Range(1, final /10); //adds some randomness into the damage
	}
	// Rounded to a whole number, though the return type is float.
	final = Mathf.RoundToInt(final);
	return final;
	}
	
	float BurnDamage(float initialPower, float duration)
	{ //NOTE: USE THIS ONLY FOR FIRE SPELLS
	
		// Example: power 1000, attunement 50, duration 5 gives 100*50/5 = 1000 before the random
		// part.
		float final = (initialPower / 10.0f) * attunmentFire/duration;
		final += Random.Range(1, final / 10);
		
		return final;
	}
	
	float SlowRate()
	{
			// Attunement 50 gives a slow rate of 32.5. SlowDuration then gives 4.5.
			return 20.0f + (attunmentWater / 4.0f);
	}
	
	float SlowDuration()
	{
			return 2.0f + (attunmentWater / 20.0f);
	}
	
	float LightningChainDamage(float initialPower)
	{
		float final;
		
		// The int overload returns 1 to 99, so the roll is never 100.
		if(Random.Range(1, 100) < critChance)
		{
			final = (initialPower / 10.0f) * attunmentLightning * 2;			
		}
		else
		{
			final = (initialPower / 10.0f) * attunmentLightning;
		}
		
		final+= Random.Range (1, final/ 10);
		
		return final;
	}
	
	void SpawnEnemy(){
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		// Spawns only on layer 8 under the mouse. Layer 9 is excluded here though PlayerOnTerrain
		// walks on it.
		LayerMask walkableMask = 1 << 8;
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit,100000f,walkableMask)){
			Instantiate(Enemy, hit.point, Quaternion.identity);
		}
	}
}
