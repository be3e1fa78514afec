/*
 * Drives the visuals and lifetime of one cast spell, using the SpellData that SpellCast assigns to
 * thisSpell right after spawning it. On the first Update with a known Type, it activates the child
 * for that type (Strike, Cone, or AOE for Nova) and, for Cone and Nova, sets the texture by
 * element. Each frame it counts down DestroyTimer and destroys the object at zero. A Cone instead
 * turns toward the AimerScript hit point and starts its countdown only once the left button is
 * released or a spell key is pressed.
 */
using UnityEngine;



public class SpellObjectScript : MonoBehaviour
{
    public SpellData thisSpell;
    public string test;

    /// <summary>
    /// Makes the child activation and texture setting run once rather than every frame.
    /// </summary>
    bool hasUpdated;

    bool hasLetGo;

    /// <summary>
    /// Seconds before self-destruction: 3 for non-cone spells, while a cone resets it to 2 when let
    /// go.
    /// </summary>
    float DestroyTimer = 3.0f;

    //Cone Visuals
    public Material Spell_Mat;

    public Texture Fire_Tex;
    public Texture Water_Tex;
    public Texture Lightning_Tex;

    bool isEmitting;

	// Use this for initialization
	void Start ()
	{
        test = thisSpell.Type;
        hasUpdated = false;
        hasLetGo = false;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // Type stays null for a slot that no Spell.txt entry filled; setup is then skipped, but
	    // the default timer branch below still destroys the object after 3 seconds.
	    if(!hasUpdated && thisSpell.Type != null)
        {
            isEmitting = true;

            if (thisSpell.Type == "Ball")
            {

            }
            else if (thisSpell.Type == "Strike")
            {
                transform.FindChild("Strike").gameObject.SetActive(true);
                // The Strike child needs a child named exactly as the element string, such as
                // "Lightning", or FindChild returns null and this line throws.
                transform.FindChild("Strike").transform.FindChild(thisSpell.Element).gameObject.SetActive(true);
            }
            else if (thisSpell.Type == "Cone")
            {
                transform.FindChild("Cone").gameObject.SetActive(true);

                if(thisSpell.Element == "Fire")
                {   
                    // An element other than these three keeps the material's existing texture.
                    transform.FindChild("Cone").renderer.material.mainTexture = Fire_Tex;
                }
                else if(thisSpell.Element == "Water")
                {
                    transform.FindChild("Cone").renderer.material.mainTexture = Water_Tex;
                }
                else if(thisSpell.Element == "Lightning")
                {
                    transform.FindChild("Cone").renderer.material.mainTexture = Lightning_Tex;
                }
            }
            else if (thisSpell.Type == "Nova")
            {
                transform.FindChild("AOE").gameObject.SetActive(true);

                if (thisSpell.Element == "Fire")
                {
                    transform.FindChild("AOE").renderer.material.mainTexture = Fire_Tex;
                }
                else if (thisSpell.Element == "Water")
                {
                    transform.FindChild("AOE").renderer.material.mainTexture = Water_Tex;
                }
                else if (thisSpell.Element == "Lightning")
                {
                    transform.FindChild("AOE").renderer.material.mainTexture = Lightning_Tex;
                }
            }
            else if (thisSpell.Type == "Enchant")
            {

            }

            hasUpdated = true;
        }

        if (thisSpell.Type == "Cone")
        {
            AimerScript scriptAiming = Camera.main.GetComponent<AimerScript>();

			// Takes x and z from the hit point but keeps the cone's own y, so the cone turns only
			// about the vertical axis.
			transform.LookAt (new Vector3 (scriptAiming.hit2.point.x, gameObject.transform.position.y, scriptAiming.hit2.point.z));

            //Timer For Eact ability

            if (hasLetGo)
            {
                DestroyTimer -= Time.deltaTime;
            }
            else if (!Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.R))
            {
                // Releasing the button or pressing any spell key counts as letting go, and this
                // happens once; after that only the timer runs.
                hasLetGo = true;

                transform.FindChild("Cone").audio.Stop();
                // The cone lingers 2 seconds after release however long it was held, with emission
                // stopped and its sound silenced.
                DestroyTimer = 2.0f;

                ParticleEmitter partEmeRef = transform.FindChild("Cone").GetComponent<ParticleEmitter>();
                partEmeRef.emit = false;
            }
        }
        else if (thisSpell.Type == "Strike")
        {
            // Strike, Ball and every other type simply expire 3 seconds after spawning.
            DestroyTimer -= Time.deltaTime;
        }
        else
        {
            DestroyTimer -= Time.deltaTime;
        }

        if (DestroyTimer <= 0.0f)
        {
            Destroy(gameObject);
        }
	}
}
