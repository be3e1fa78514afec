/*
 * Loads the four equipped spells from Spell.txt and lets the player cast them with Q, W, E and R,
 * either at once or after aiming with one of three aimer objects. Start creates empty SpellData
 * slots and runs UpdateSpells, which fills Element, Type and hasAimer for each slot whose gem ID
 * matches. In Update, a spell without an aimer spawns Spell_Prefab immediately. A spell with an
 * aimer shows its aimer, is stored in Current_Spell and sets isAiming, and the next left click
 * spawns it at a place chosen by its type and element. Each spawned object receives the SpellData
 * through SpellObjectScript.thisSpell.
 */
using UnityEngine;
using System.Collections;
using System.IO;

/// <summary>
/// Settings of one spell as parsed from Spell.txt; being a class, one instance is shared by its
/// slot, Current_Spell and every projectile cast from it.
/// </summary>
public class SpellData
{
	public string Element;
	public string Type;
	/// <summary>
	/// False only for the types "Enchant" and "Nova"; every other type string, including an
	/// unrecognised one, counts as aimed.
	/// </summary>
	public bool hasAimer;
}

public class SpellCast : MonoBehaviour
{
    /// <summary>
    /// Compared with the text after '=' on GemID lines of Spell.txt; a slot whose ID matches no
    /// line keeps null Element and Type.
    /// </summary>
    public string Q_ID;
    public string W_ID;
    public string E_ID;
    public string R_ID;

	/// <summary>
	/// True from pressing the key of an aimed spell until the left click that casts it or a right
	/// click that cancels.
	/// </summary>
	bool isAiming;

	public float spellHeight;

	public SpellData Q_Spell;
	public SpellData W_Spell;
	public SpellData E_Spell;
	public SpellData R_Spell;

	/// <summary>
	/// Assigned the slot object itself, not a copy, so it is the spell waiting for the aiming
	/// click.
	/// </summary>
	public SpellData Current_Spell;

	public GameObject Spell_Prefab;
	public GameObject Cone_Aimer;
	public GameObject Strike_Aimer;
	public GameObject Ball_Aimer;

	// Use this for initialization
	void Start ()
	{
		//Load gems equipment
		Q_Spell = new SpellData ();
		W_Spell = new SpellData ();
		E_Spell = new SpellData ();
		R_Spell = new SpellData ();

		Current_Spell = new SpellData ();

		// StartCoroutine runs UpdateSpells up to its first yield immediately, so the whole file is
		// parsed before Start returns and before the first Update.
		StartCoroutine (UpdateSpells ());
	}

    // Update is called once per frame
    void Update()
    {

        // The keys form an else-if chain, so if several go down in one frame only the first of Q,
        // W, E, R is handled.
        if (Input.GetKeyDown(KeyCode.Q))
        {
            // Pressing another aimed key before clicking replaces Current_Spell and the shown
            // aimer; the earlier choice is dropped.
            if (Q_Spell.hasAimer)
            {
                // Each branch hides the other two aimers before showing its own; a type other than
                // Cone, Ball or Strike changes no aimer but still arms aiming.
                if (Q_Spell.Type == "Cone")
                {
                    Ball_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Cone_Aimer.SetActive(true);
                }
                else if (Q_Spell.Type == "Ball")
                {
                    Cone_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Ball_Aimer.SetActive(true);
                }
                else if (Q_Spell.Type == "Strike")
                {
                    Cone_Aimer.SetActive(false);
                    Ball_Aimer.SetActive(false);

                    Strike_Aimer.SetActive(true);
                }

                Current_Spell = Q_Spell;

                isAiming = true;
            }
            else
            {
                // Non-aimed spells (Enchant, Nova) spawn at once at the caster, raised by
                // spellHeight, and also cancel any aiming in progress.
                GameObject spellProj = Instantiate(Spell_Prefab, transform.position + Vector3.up * spellHeight, transform.rotation) as GameObject;

                SpellObjectScript scriptSpell = spellProj.GetComponent<SpellObjectScript>();
                // Assigning right after Instantiate is in time because Unity calls
                // SpellObjectScript.Start later, before that object's first Update.
                scriptSpell.thisSpell = Q_Spell;

                Cone_Aimer.SetActive(false);
                Ball_Aimer.SetActive(false);
                Strike_Aimer.SetActive(false);

                isAiming = false;
            }
        }
        else if (Input.GetKeyDown(KeyCode.W))
        {
            // W, E and R repeat the Q logic exactly, each with its own slot.
            if (W_Spell.hasAimer)
            {
                if (W_Spell.Type == "Cone")
                {
                    Ball_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Cone_Aimer.SetActive(true);
                }
                else if (W_Spell.Type == "Ball")
                {
                    Cone_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Ball_Aimer.SetActive(true);
                }
                else if (W_Spell.Type == "Strike")
                {
                    Cone_Aimer.SetActive(false);
                    Ball_Aimer.SetActive(false);

                    Strike_Aimer.SetActive(true);
                }

                Current_Spell = W_Spell;

                isAiming = true;
            }
            else
            {
                GameObject spellProj = Instantiate(Spell_Prefab, transform.position + Vector3.up * spellHeight, transform.rotation) as GameObject;

                SpellObjectScript scriptSpell = spellProj.GetComponent<SpellObjectScript>();
                scriptSpell.thisSpell = W_Spell;

                Cone_Aimer.SetActive(false);
                Ball_Aimer.SetActive(false);
                Strike_Aimer.SetActive(false);

                isAiming = false;
            }
        }
        else if (Input.GetKeyDown(KeyCode.E))
        {
            if (E_Spell.hasAimer)
            {
                if (E_Spell.Type == "Cone")
                {
                    Ball_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Cone_Aimer.SetActive(true);
                }
                else if (E_Spell.Type == "Ball")
                {
                    Cone_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Ball_Aimer.SetActive(true);
                }
                else if (E_Spell.Type == "Strike")
                {
                    Cone_Aimer.SetActive(false);
                    Ball_Aimer.SetActive(false);

                    Strike_Aimer.SetActive(true);
                }

                Current_Spell = E_Spell;

                isAiming = true;
            }
            else
            {
                GameObject spellProj = Instantiate(Spell_Prefab, transform.position + Vector3.up * spellHeight, transform.rotation) as GameObject;

                SpellObjectScript scriptSpell = spellProj.GetComponent<SpellObjectScript>();
                scriptSpell.thisSpell = E_Spell;

                Cone_Aimer.SetActive(false);
                Ball_Aimer.SetActive(false);
                Strike_Aimer.SetActive(false);

                isAiming = false;
            }

        }
        else if (Input.GetKeyDown(KeyCode.R))
        {
            if (R_Spell.hasAimer)
            {
                if (R_Spell.Type == "Cone")
                {
                    Ball_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Cone_Aimer.SetActive(true);
                }
                else if (R_Spell.Type == "Ball")
                {
                    Cone_Aimer.SetActive(false);
                    Strike_Aimer.SetActive(false);

                    Ball_Aimer.SetActive(true);
                }
                else if (R_Spell.Type == "Strike")
                {
                    Cone_Aimer.SetActive(false);
                    Ball_Aimer.SetActive(false);

                    Strike_Aimer.SetActive(true);
                }

                Current_Spell = R_Spell;

                isAiming = true;
            }
            else
            {
                GameObject spellProj = Instantiate(Spell_Prefab, transform.position + Vector3.up * spellHeight, transform.rotation) as GameObject;

                SpellObjectScript scriptSpell = spellProj.GetComponent<SpellObjectScript>();
                scriptSpell.thisSpell = R_Spell;

                Cone_Aimer.SetActive(false);
                Ball_Aimer.SetActive(false);
                Strike_Aimer.SetActive(false);

                isAiming = false;
            }
        }

        // Checked after the keys in the same frame, so a key press and a left click together arm
        // and cast at once.
        if (isAiming && Input.GetMouseButtonDown(0))
        {
            GameObject spellProj;

            if (Current_Spell.Type == "Strike")
            {
                // Lightning and Water strikes snap to a surface below the aimer; Fire and any
                // other strike spawn at the aimer's own position.
                if (Current_Spell.Element == "Lightning" || Current_Spell.Element == "Water")
                {
                    RaycastHit hit;
                    // Sets bits 0, 8 and 9, so the ray only hits colliders on layers 0, 8 and 9 (1
                    // + 256 + 512 = 769).
                    LayerMask mask = (1 << 8) | (1 << 0) | (1 << 9);

                    // The ray starts 20 units above the aimer and runs 100 units down, so it finds
                    // surfaces from 20 above to 80 below the aimer; on a miss the aimer position
                    // is used.
                    if (Physics.Raycast(Strike_Aimer.transform.position + Vector3.up * 20.0f, -Vector3.up, out hit, 100.0f, mask))
                    {
                        spellProj = Instantiate(Spell_Prefab, hit.point, transform.rotation) as GameObject;
                    }
                    else
                    {
                        spellProj = Instantiate(Spell_Prefab, Strike_Aimer.transform.position, transform.rotation) as GameObject;
                    }
                }
                else
                {
                    spellProj = Instantiate(Spell_Prefab, Strike_Aimer.transform.position, transform.rotation) as GameObject;
                }
            }
            else if (Current_Spell.Type == "Cone")
            {
                // A cone takes the aimer's rotation and is parented to the caster so it moves with
                // the player; SetOnFire relies on this parenting.
                spellProj = Instantiate(Spell_Prefab, transform.position + Vector3.up * spellHeight, Cone_Aimer.transform.rotation) as GameObject;
                spellProj.transform.parent = gameObject.transform;
            }
            else
            {
                // Ball and any other aimed type spawn at the caster with the caster's rotation.
                spellProj = Instantiate(Spell_Prefab, transform.position + Vector3.up * spellHeight, transform.rotation) as GameObject;
            }

            SpellObjectScript scriptSpell = spellProj.GetComponent<SpellObjectScript>();
            scriptSpell.thisSpell = Current_Spell;

            // Aiming ends after the cast, so each key press yields at most one aimed cast.
            Cone_Aimer.SetActive(false);
            Ball_Aimer.SetActive(false);
            Strike_Aimer.SetActive(false);

            isAiming = false;
        }

        // Right click cancels aiming: the aimers hide and a later left click casts nothing.
        if (Input.GetMouseButtonDown(1))
        {
            Cone_Aimer.SetActive(false);
            Ball_Aimer.SetActive(false);
            Strike_Aimer.SetActive(false);

            isAiming = false;
        }
    }

    /// <summary>
    /// Reads the file as a small state machine: a GemID line selects a slot in tempSpell, and the
    /// Element and Type lines after it fill that slot until the next GemID line.
    /// </summary>
    IEnumerator UpdateSpells()
    {
        string fileName = "Spell.txt";
        string tempSpell = null;

        // The relative name is resolved against the process's current directory; if the file
        // cannot be read this throws and no slot is filled.
        string[] lines = File.ReadAllLines(fileName);

        foreach (string line in lines)
        {
            // A line containing "//" anywhere is skipped whole, not just from that point on.
            if (line.Contains("//"))
            {
                continue;
            }

            // Branch order matters: a line containing "GemID" is never read as Element or Type,
            // even if it contains those words too.
            if (line.Contains("GemID"))
            {
                string[] temp = line.Split('=');

                // Only an exact "GemID" before the first '=' switches slots; "GemID = 5" has the
                // key "GemID " and is skipped, so the previous slot stays selected.
                if (temp[0] == "GemID")
                {
                    // Example: with Q_ID "12", the line "GemID=12" selects Q; if two slot IDs are
                    // equal, the first in Q, W, E, R order wins.
                    if (temp[1] == Q_ID)
                    {
                        tempSpell = "Q";
                    }
                    else if (temp[1] == W_ID)
                    {
						tempSpell = "W";
                    }
                    else if (temp[1] == E_ID)
                    {
                        tempSpell = "E";
                    }
                    else if (temp[1] == R_ID)
                    {
                        tempSpell = "R";
                    }
                    else
                    {
                        // An unknown ID selects no slot, so its Element and Type lines are
                        // ignored; lines before any GemID are ignored too, since tempSpell is
                        // still null.
                        tempSpell = string.Empty;
                    }
                }
            }
            else if (line.Contains("Element"))
            {
                // The value is the untrimmed text between the first and second '=', and every
                // Element or Type line needs an '=' or temp[1] throws.
                string[] temp = line.Split('=');

                if (tempSpell == "Q")
                {
                    // A repeated entry for the same slot overwrites the earlier one; the last line
                    // read wins.
                    Q_Spell.Element = temp[1];
                }
                else if (tempSpell == "W")
                {
                    W_Spell.Element = temp[1];
                }
                else if (tempSpell == "E")
                {
                    E_Spell.Element = temp[1];
                }
                else if (tempSpell == "R")
                {
                    R_Spell.Element = temp[1];
                }
            }
            else if (line.Contains("Type"))
            {
                string[] temp = line.Split('=');

                if (tempSpell == "Q")
                {
                    Q_Spell.Type = temp[1];

                    // Example: "Type=Nova" gives Type "Nova" and hasAimer false, while "Type=Cone"
                    // gives hasAimer true.
                    if (temp[1] != "Enchant" && temp[1] != "Nova")
                    {
                        Q_Spell.hasAimer = true;
                    }
                    else
                    {
                        Q_Spell.hasAimer = false;
                    }
                }
                else if (tempSpell == "W")
                {
                    W_Spell.Type = temp[1];

                    if (temp[1] != "Enchant" && temp[1] != "Nova")
                    {
                        W_Spell.hasAimer = true;
                    }
                    else
                    {
                        W_Spell.hasAimer = false;
                    }
                }
                else if (tempSpell == "E")
                {
                    E_Spell.Type = temp[1];

                    if (temp[1] != "Enchant" && temp[1] != "Nova")
                    {
                        E_Spell.hasAimer = true;
                    }
                    else
                    {
                        E_Spell.hasAimer = false;
                    }
                }
                else if (tempSpell == "R")
                {
                    R_Spell.Type = temp[1];

                    if (temp[1] != "Enchant" && temp[1] != "Nova")
                    {
                        R_Spell.hasAimer = true;
                    }
                    else
                    {
                        R_Spell.hasAimer = false;
                    }
                }
            }
        }

        // The wait comes after all parsing and nothing follows it, so the coroutine just ends a
        // second later.
        yield return new WaitForSeconds(1.0f);
    }
}
