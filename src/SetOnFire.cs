/*
 * Lights or puts out the fire effect on this object when spell particles hit it, with the reaction
 * chosen by the element of the spell that sent them. Each particle collision finds the striking
 * spell's SpellData. A Fire spell turns on the "Fire1" emitters, their sound and the FireLight,
 * and a Water spell turns them off. A Lightning Strike, where allowed, turns them off, swaps the
 * normal model for the damaged one and sets a latch that makes every later hit do nothing.
 */
using UnityEngine;

public class SetOnFire : MonoBehaviour
{
	/// <summary>
	/// When false, Lightning Strike hits are ignored entirely rather than treated like Water.
	/// </summary>
	public bool allowsLightning;

	public GameObject NormalObject;
	public GameObject DamagedObject;

	/// <summary>
	/// A latch: nothing in this class sets it back to false, so the object stays extinguished and
	/// damaged.
	/// </summary>
	bool hitByLightning;

	// Use this for initialization
	void Start ()
	{
		hitByLightning = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

    /// <summary>
    /// Unity calls this for particle collisions with this object; other is the object owning the
    /// particle system, so the spell is found through its root.
    /// </summary>
    void OnParticleCollision(GameObject other)
    {
        SpellObjectScript spellScript;

        // SpellCast parents Cone spells under the player, so their root is the player and the
        // script is looked up on the player's child with that name; other spells are their own
        // root.
        if (other.transform.root.tag == "Player")
        {
            spellScript = other.transform.root.FindChild("Spell Object(Clone)").GetComponent<SpellObjectScript>();
        }
        else
        {
            spellScript = other.transform.root.GetComponent<SpellObjectScript>();
        }

        // Tested before any element, so after the lightning swap neither Fire nor Water can
        // relight or douse the effect.
        if (!hitByLightning)
        {

            // Element strings are compared exactly as SpellCast read them from Spell.txt, so case
            // and spaces must match.
            if (spellScript.thisSpell.Element == "Fire")
            {
                ParticleEmitter partEmmInner = transform.FindChild("Fire1").FindChild("InnerCore").GetComponent<ParticleEmitter>();
                ParticleEmitter partEmmOuter = transform.FindChild("Fire1").FindChild("OuterCore").GetComponent<ParticleEmitter>();
                ParticleEmitter partEmmSmoke = transform.FindChild("Fire1").FindChild("smoke").GetComponent<ParticleEmitter>();

                // The fire sound is on the inner core emitter's AudioSource; it is started here
                // and stopped in the other two branches.
                partEmmInner.audio.Play();

                partEmmInner.emit = true;
                partEmmOuter.emit = true;
                partEmmSmoke.emit = true;

                FireLight scriptLight = transform.FindChild("Point Light").GetComponent<FireLight>();
                // FireLight gets the new isOnFire state, with flickerSpeed reset and isAdjusting
                // raised; how it reacts is up to FireLight.
                scriptLight.flickerSpeed = scriptLight.IGNOREstartFlickerSpeed;
                scriptLight.isOnFire = true;
                scriptLight.isAdjusting = true;
            }
            else if (spellScript.thisSpell.Element == "Water")
            {
                // Same lookups as the Fire branch but switching everything off; hitByLightning
                // stays false, so a later Fire hit relights it.
                ParticleEmitter partEmmInner = transform.FindChild("Fire1").FindChild("InnerCore").GetComponent<ParticleEmitter>();
                ParticleEmitter partEmmOuter = transform.FindChild("Fire1").FindChild("OuterCore").GetComponent<ParticleEmitter>();
                ParticleEmitter partEmmSmoke = transform.FindChild("Fire1").FindChild("smoke").GetComponent<ParticleEmitter>();

                partEmmInner.audio.Stop();

                partEmmInner.emit = false;
                partEmmOuter.emit = false;
                partEmmSmoke.emit = false;

                FireLight scriptLight = transform.FindChild("Point Light").GetComponent<FireLight>();
                scriptLight.flickerSpeed = scriptLight.IGNOREstartFlickerSpeed;
                scriptLight.isOnFire = false;
                scriptLight.isAdjusting = true;
            }
            else if (spellScript.thisSpell.Element == "Lightning" && spellScript.thisSpell.Type == "Strike" && allowsLightning)
            {
                // All three conditions must hold; a Lightning Cone or Ball, or any lightning on an
                // object that disallows it, has no effect.
                ParticleEmitter partEmmInner = transform.FindChild("Fire1").FindChild("InnerCore").GetComponent<ParticleEmitter>();
                ParticleEmitter partEmmOuter = transform.FindChild("Fire1").FindChild("OuterCore").GetComponent<ParticleEmitter>();
                ParticleEmitter partEmmSmoke = transform.FindChild("Fire1").FindChild("smoke").GetComponent<ParticleEmitter>();

                partEmmInner.audio.Stop();

                partEmmInner.emit = false;
                partEmmOuter.emit = false;
                partEmmSmoke.emit = false;

                FireLight scriptLight = transform.FindChild("Point Light").GetComponent<FireLight>();
                scriptLight.flickerSpeed = scriptLight.IGNOREstartFlickerSpeed;
                scriptLight.isOnFire = false;
                scriptLight.isAdjusting = true;

                // Set before the swap so every later collision with this object is ignored.
                hitByLightning = true;

                DamagedObject.SetActive(true);
                NormalObject.SetActive(false);
            }
        }

    }
}
