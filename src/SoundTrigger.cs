using UnityEngine;

public class SoundTrigger : MonoBehaviour
{
	public string nameOfTrack;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// Switches the camera's ambient track whenever the player enters this trigger; re-entering
	/// asks for the same track again.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// Needs a camera tagged MainCamera carrying EnvironmentSound.
			EnvironmentSound scriptEnSo = Camera.main.GetComponent<EnvironmentSound>();

			scriptEnSo.ChangeAudioTrack(nameOfTrack);
		}
	}
}
