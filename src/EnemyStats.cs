using UnityEngine;
using System.Collections;

/// <summary>
/// Enemy health, spell damage intake and death. Each instance spawns its own health bar at Start.
/// </summary>
public class EnemyStats : MonoBehaviour 
{
	
	public float healthMax;
	public float healthCurrent;
	public float healthRegen;
	public float power;
	
	private float experienceDrop;
	private float dropRate;
	private float leeshRange = 200.0f;
	float distanceToPlayer = 100.0f;
	public float attackRange = 20.0f;
	private bool rangeAttack;
	
	float regenTimer;
	GameObject player;
	float distanceToSpawn;
		
	public int lastSpell;
	float dmgTimer;
	float damageTaken;
	
	public GameObject GuiText;
	public GameObject Enemy;
	
	//variables for scaling 
	//variables for healt bar display
	public GameObject hpBar;
	public float scale = 1.0f;
	// Use this for initialization
	void Start () 
	{
		GameObject bar = (GameObject)Instantiate(hpBar, Vector3.zero, Quaternion.identity);
		HealthBars hpbarScript = bar.GetComponent<HealthBars>();
		// The bar follows this object and destroys itself once the enemy is gone.
		hpbarScript.enemy = this.gameObject;
		player = GameObject.FindWithTag("Player");

		// With scale 1 this gives 15000 health, 3000 regen and 100 power. Scale 2 doubles each.
		healthMax = 15000.0f*scale;
		healthCurrent = healthMax;
		healthRegen = healthMax/5.0f;
		
		power = 100.0f*scale;
	
		
		lastSpell = 0; //contains scriptID of last spell cast
	}
	
	// Update is called once per frame
	void Update () 
	{
		// A repeat hit from the same spell lands only once this drops below zero, so at most once
		// every 0.5 s.
		dmgTimer -= Time.deltaTime; //counter to prevent double dot damage
		distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
		
		
		//Regenerate Out of Combat
		regenTimer += Time.deltaTime;
		
		// Health may go below zero from a hit; the enemy is removed on the next Update.
		if(healthCurrent <= 0)
		{
			Death();
		}
		
		if(distanceToSpawn > leeshRange)
		{
			ReturnToSpawn();
		}
		
		// Inside attackRange the enemy halts. Outside it, movement resumes every frame.
		if(distanceToPlayer < attackRange)
		{
			GetComponent<EnemyMovement>().standStill = true;
			Attack();
		}
		else
		{
			GetComponent<EnemyMovement>().standStill = false;
		}
	}
	
	void OnParticleCollision(GameObject spell)
	{//if spell hits target, take damage, calculated in PlayerStats.
		SpellObjectScript script;
		// Spells whose root is tagged Player keep their script on the child "Spell Object(Clone)".
		if(spell.transform.root.tag == "Player")
		{//if it came from an overlay cpaspell, script is located in a differnet place
			script = spell.transform.root.FindChild("Spell Object(Clone)").GetComponent<SpellObjectScript>();
		}else
		{
			script = spell.transform.root.GetComponent<SpellObjectScript>();
		}
		// The damage formula lives in PlayerStats on the object named "Guy". 20 is the base damage
		// it scales.
		PlayerStats playerStats = GameObject.Find("Guy").GetComponent<PlayerStats>();
		
		string type = script.thisSpell.Type;
		string element =  script.thisSpell.Element;
		float damage = 20.0f;
		
		//Check if this is a different spell than the last
		if(script.GetInstanceID() == lastSpell) //this spell hit us before
		{
			if(dmgTimer < 0)
			{
				dmgTimer = .5f;
				TakeDamage(playerStats.SpellDamage(damage, type, element));
			}
		}
		else //new spell doing damage
		{
			dmgTimer = .5f;
			lastSpell = script.GetInstanceID();			
			TakeDamage(playerStats.SpellDamage(damage, type, element));
			ElementalEffects(element);					
			}
			
	}
	
	void TakeDamage(float dmg)
	{ 
		healthCurrent -= dmg;
		
		// Every damage instance spawns its own combat text at the enemy's current position.
		GameObject Text = (GameObject)Instantiate(GuiText, Vector3.zero, Quaternion.identity);
		Text.GetComponent<CombatText>().enemy = this.gameObject;
		Text.GetComponent<CombatText>().Pos = this.gameObject.transform.position;
		Text.GetComponent<CombatText>().DisplayDamage(dmg.ToString(), Enemy);
	}
	
	void ElementalEffects(string element)
	{
	if(element == "Fire")
	{
		StartCoroutine(BurnEffect());
	}
	else if(element == "Water")
	{
		StartCoroutine(SlowEffect());
	}
	}
	
	IEnumerator BurnEffect()
	{
		yield return new WaitForSeconds(0);
	
	}
	
	IEnumerator SlowEffect()
	{
		yield return new WaitForSeconds(0);
	}
	
	void Death()
	{
		// Destroys the whole root hierarchy, not just this object.
		Destroy(transform.root.gameObject);
	}
	
	void Regenerate()
	{
		if(regenTimer >= 3)
		{
			healthCurrent += healthRegen;
			if(healthCurrent > healthMax)
			{
				healthCurrent = healthMax;
			}
		}
	}
	
	void ReturnToSpawn()
	{
		
	}
	
	void Attack()
	{
		
	}
}
