using UnityEngine;

public class LightDestroyTimed : MonoBehaviour {
	public float timeUntilDestroyed;
	private float myTimer;
	
	public float fadeOutSpeed;
	private float myIntensity;
	
	public bool isActive;
	public bool fadeOut;
	public bool fadeIn;
	
	// Use this for initialization
	void Start () 
	{
		if(fadeIn)
		{
			// The configured intensity becomes the fade-in target, and the light starts from zero.
			myIntensity = light.intensity;
			light.intensity = 0;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(isActive)
		{
			myTimer += Time.deltaTime;
			
			if(fadeIn)
			{
				// Fade-in uses the same speed as fade-out.
				light.intensity += fadeOutSpeed * Time.deltaTime;
				if(light.intensity >= myIntensity)
				{
					light.intensity = myIntensity;
					fadeIn = false;
				}
			}
			
			
			// The timer runs from activation, whether or not fade-in has finished. With fadeOut
			// the object lives until intensity reaches 0.
			if(myTimer >= timeUntilDestroyed)
			{
				if(fadeOut)
				{
					// Fading out ends an unfinished fade-in, so the two never cancel out.
					fadeIn = false;
					light.intensity -= fadeOutSpeed * Time.deltaTime;
					if(light.intensity <= 0)
					{
						Destroy(this.gameObject);
					}
				}
				else
				{
					Destroy(this.gameObject);
				}
			}
		}
	}
}
