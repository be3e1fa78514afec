/*
 * Builds the example scene and walks the player, casts spells and waits, reading light intensity,
 * particle emitters, audio and the screen. It checks that spells light, douse and break the
 * brazier, that sound zones cross-fade the camera's ambient clip, and that the console opens,
 * echoes lines and closes.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

public class WorldTests
{
	[Fact]
	public void FireLightsTheBrazierWaterDousesItLightningBreaksIt()
	{
		Example.Build();
		Transform brazier = Find("Brazier").transform, fire = brazier.FindChild("Fire1");
		AudioSource sound = fire.FindChild("InnerCore").audio;
		Light light = brazier.FindChild("Point Light").light;
		string[] emitters = { "InnerCore", "OuterCore", "smoke" };

		// The R spell is cast on the brazier at world (-15, -10).
		Play("key R", Mouse(-15, -10), "click", "wait 0.4");
		Assert.All(emitters, name => Assert.True(fire.FindChild(name).GetComponent<ParticleEmitter>().emit));
		Assert.True(sound.isPlaying);
		Assert.Equal(0, light.intensity);
		Play("wait 2");
		// The light is still 0 at 0.4 s and has risen to 3 by 2.4 s.
		Assert.Equal(3, light.intensity);
		Play("wait 1");
		// Over 100 frames of 0.02 s the lit light stays within 1..3, and at least one frame drops
		// below 2.
		float[] flicker = Enumerable.Range(0, 100).Select(frame => { Play("wait 0.02"); return light.intensity; }).ToArray();
		Assert.All(flicker, intensity => Assert.InRange(intensity, 1, 3));
		Assert.Contains(flicker, intensity => intensity < 2);

		// The player moves closer and casts the E nova, which puts the fire out at once, while the
		// light takes up to 3 s to reach 0.
		Play(Mouse(-12, -10), "rclick", "wait 1", "key E", "wait 0.1");
		Assert.All(emitters, name => Assert.False(fire.FindChild(name).GetComponent<ParticleEmitter>().emit));
		Assert.False(sound.isPlaying);
		Play("wait 3");
		Assert.Equal(0, light.intensity);

		// After relighting, the W strike silences the fire and swaps the brazier model for the
		// damaged one.
		Play("key R", Mouse(-15, -10), "click", "wait 3.1", "key W", "click", "wait 0.1");
		Assert.False(sound.isPlaying);
		Assert.True(brazier.FindChild("Brazier Damaged Model").gameObject.activeSelf);
		Assert.False(brazier.FindChild("Brazier Model").gameObject.activeSelf);
		// Once damaged, the brazier does not relight on another R cast.
		Play("wait 3", "key R", "click", "wait 0.1");
		Assert.False(sound.isPlaying);
		Assert.False(fire.FindChild("InnerCore").GetComponent<ParticleEmitter>().emit);
	}

	[Fact]
	public void SoundZonesFadeTheAmbientTrackIntoTheirOwn()
	{
		Example.Build();
		AudioSource ambient = Get<AudioSource>("Main Camera");
		// Standing outside any zone leaves the ambient volume at 1.
		Play(Mouse(12, -12), "rclick", "wait 2");
		Assert.Equal(1, ambient.volume);

		Play(Mouse(12, 12), "rclick", "wait 2.5");
		Assert.Equal("Normal", ambient.clip.name);
		// 2.5 s after the click the old clip is still fading, and by 4.1 s the zone's clip plays
		// at full volume.
		Assert.InRange(ambient.volume, 0.1f, 0.9f);
		Play("wait 1.6");
		Assert.Equal("Graveyard", ambient.clip.name);
		Assert.Equal(1, ambient.volume);
		Assert.True(ambient.isPlaying);

		Play(Mouse(12, -12), "rclick", "wait 4.5");
		Assert.Equal("Normal", ambient.clip.name);
		Assert.Equal(1, ambient.volume);
	}

	[Fact]
	public void TheConsoleOpensTakesLinesAndCloses()
	{
		Example.Build();
		// The second Return on an empty line adds no entry, so ">>hello" appears once.
		Play("key BackQuote", "type hello", "key Return", "key Return", "type help", "key Return");
		string box = Host.Screen();
		Assert.Contains("gui box (10, 10, 400, 200) Calamity Debug Log - Press ESC to Close", box);
		Assert.Contains(" | >>hello | >>help | Press Alt + F4 to show the instructions menu!\n", box);
		Assert.Single(Regex.Matches(box, ">>hello"));

		Play("type exit", "key Return");
		Assert.DoesNotContain("Calamity", Host.Screen());
		Play("key BackQuote");
		// Reopening shows the earlier lines kept, including ">>exit".
		Assert.Contains(">>exit", Host.Screen());
		Play("key Escape");
		Assert.DoesNotContain("Calamity", Host.Screen());
	}
}
