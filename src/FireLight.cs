using UnityEngine;

/// <summary>
/// Lit and adjusting ramps up after a delay. Lit and flickering bounces between min and max. Unlit
/// and adjusting fades to zero.
/// </summary>
public class FireLight : MonoBehaviour {
	
	public bool isOnFire;
	public bool isAdjusting;
	public bool isFlickering;
	
	public float minIntensity;
	public float maxIntensity;
	public float flickerSpeed;
	//Time to wait after being lit before the fire lights up
	public float timeBeforeOn;
	private float onTimer;
	
	private bool isIncreasing;
	
	//This variable is to set the initial flicker speed,
	//but it will end up being randomised between a pair of numbers
	public float IGNOREstartFlickerSpeed;

	// Use this for initialization
	void Start () {
	
		// Keeps the inspector value, because flickering overwrites flickerSpeed with random
		// values.
		IGNOREstartFlickerSpeed = flickerSpeed;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isOnFire)
		{
			if(isAdjusting)
			{
				onTimer += Time.deltaTime;
				// The ramp starts only after timeBeforeOn seconds lit. onTimer resets only when
				// the fire is fully out.
				if(onTimer >= timeBeforeOn)
				{
					light.intensity += Time.deltaTime * flickerSpeed;
					if(light.intensity >= maxIntensity)
					{
						light.intensity = maxIntensity;
						isAdjusting = false;
					}
				}
			}
			else if(isFlickering)
			{				
				if(isIncreasing)
				{//Light turning on
					light.intensity += Time.deltaTime * flickerSpeed;
					if(light.intensity >= maxIntensity)
					{
						light.intensity = maxIntensity;
						
						//Switch to an off phase
						isIncreasing = false;
						
						//Give it a new flicker speed
						flickerSpeed = Random.Range(1.0f, 3.5f);
					}
				}
				else
				{//Light turning off
					light.intensity -= Time.deltaTime * flickerSpeed;
					if(light.intensity <= minIntensity)
					{
						light.intensity = minIntensity;
						
						//Switch to an on phase
						isIncreasing = true;
						
						//Give it a new flicker speed
						flickerSpeed = Random.Range(1.0f, 3.5f);
					}
				}
			}
		}
		else if(!isOnFire)
		{
			if(isAdjusting) //makes sure the fire lights out cleanly
			{
				// Fades out at whatever rate the last flicker phase picked.
				light.intensity -= Time.deltaTime * flickerSpeed;
				if(light.intensity <= 0)
				{
					light.intensity = 0;
					isAdjusting = false;
					onTimer = 0;
				}
			}
		}
	}
}
