/*
 * Switches background music by fading the current clip out, swapping to the requested clip and
 * replaying it at the starting volume; ChangeAudioTrack starts a switch and Update runs the fade.
 */
using UnityEngine;

public class EnvironmentSound : MonoBehaviour {
	
	public AudioClip soundNormal;
	public AudioClip soundGraveyard;
	
	public float fadeSpeed;
	private float initialVolume;
	private bool isChangingTrack;
	private string trackName;

	// Use this for initialization
	void Start () {
	
		initialVolume = audio.volume;
		isChangingTrack = false;
		trackName = "Normal";
	}
	
	// Update is called once per frame
	void Update () {
	
		if(isChangingTrack)
		{
			// Volume 1 with fadeSpeed 0.5 fades out in 2 seconds.
			audio.volume -= fadeSpeed * Time.deltaTime;
			if(audio.volume <= 0)
			{
				if(trackName == "Graveyard")
				{
					audio.clip = soundGraveyard;
				}
				else if(trackName == "Normal")
				{
					audio.clip = soundNormal;
				}
				isChangingTrack = false;
				audio.volume = initialVolume;
				audio.Play();
			}
		}
		
	}
	
	public void ChangeAudioTrack(string TrackName)
	{
		// Asking for the track already set does nothing.
		if(TrackName != trackName)
		{
			isChangingTrack = true;
			trackName = TrackName;
		}
	}
}
