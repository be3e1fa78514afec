/*
 * Builds the example scene and casts each hotkey's spell, checking where the spell object appears,
 * which of its Strike, Cone and AOE parts show, which texture they use and when the object
 * expires. It also writes its own Spell.txt into a temporary folder to check how that file fills
 * the hotkeys.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Scene;

public class SpellTests
{
	[Fact]
	public void NovaStrikeAndConeAreCastAndExpire()
	{
		Example.Build();
		SpellCast cast = Get<SpellCast>("Guy");
		Play("click");
		// A click with no spell readied casts nothing.
		Assert.Null(Find("Spell Object(Clone)"));

		Play("key E");
		GameObject nova = Find("Spell Object(Clone)");
		// The nova is placed one unit above the player at (-5, 1, -8).
		Assert.Equal(new Vector3(-5, 2, -8), nova.transform.position);
		Assert.Equal("Water", nova.transform.FindChild("AOE").renderer.material.mainTexture.name);
		Assert.False(nova.transform.FindChild("Strike").gameObject.activeSelf);
		Play("wait 3");
		Assert.Null(Find("Spell Object(Clone)"));

		// W shows only the strike aimer, which sits on the ground under the mouse.
		Play("key W", Mouse(0, -5));
		Assert.True(cast.Strike_Aimer.activeSelf);
		Assert.False(cast.Cone_Aimer.activeSelf);
		Assert.Equal(new Vector3(0, 0, -5), cast.Strike_Aimer.transform.position);
		Play("click");
		GameObject strike = Find("Spell Object(Clone)");
		Assert.Equal(new Vector3(0, 0, -5), strike.transform.position);
		Assert.True(Find("Lightning").activeInHierarchy);
		Assert.False(cast.Strike_Aimer.activeSelf);
		Play("wait 3");
		Assert.Null(Find("Spell Object(Clone)"));

		Play("key Q", Mouse(0, -4), "down", "wait 0.2");
		GameObject cone = Find("Spell Object(Clone)");
		Transform coneEffect = cone.transform.FindChild("Cone");
		Assert.Equal("Guy", cone.transform.parent.gameObject.name);
		Assert.Equal("Fire", coneEffect.renderer.material.mainTexture.name);
		// The cone faces from the player toward the mouse: (0, -4) minus (-5, -8) gives (5, 0, 4),
		// normalized.
		Assert.Equal(new Vector3(5, 0, 4).normalized, cone.transform.rotation * Vector3.forward);
		Assert.True(coneEffect.audio.isPlaying);
		// Releasing the button stops the cone's emitter and its sound.
		Play("up", "wait 0.1");
		Assert.False(coneEffect.GetComponent<ParticleEmitter>().emit);
		Assert.False(coneEffect.audio.isPlaying);
		Play("wait 1.8");
		// The cone object is still there 2.1 s after the cast and gone by 2.3 s.
		Assert.NotNull(Find("Spell Object(Clone)"));
		Play("wait 0.2");
		Assert.Null(Find("Spell Object(Clone)"));

		// A right click cancels the aimer, so the next click casts nothing.
		Play("key R", "rclick");
		Assert.False(cast.Strike_Aimer.activeSelf);
		Play("click");
		Assert.Null(Find("Spell Object(Clone)"));
	}

	// Lines holding "//" are skipped whole; Element and Type lines after an unknown GemID fill no
	// hotkey, and such a hotkey casts an empty spell that shows nothing and only expires.
	[Fact]
	public void GemFileRules()
	{
		// Build reads Spell.txt from the current directory, so the directory is switched to the
		// temporary folder and always restored.
		string start = Directory.GetCurrentDirectory();
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllLines(Path.Combine(folder, "Spell.txt"), new[] {
			"GemID=1", "Element=Fire", "Element=Water // old", "Type=Cone",
			"GemID=9", "Element=Lightning", "Type=Strike" });
		Directory.SetCurrentDirectory(folder);
		try { Example.Build(); }
		finally { Directory.SetCurrentDirectory(start); }

		SpellCast cast = Get<SpellCast>("Guy");
		Assert.Equal("Fire", cast.Q_Spell.Element);
		Assert.Equal("Cone", cast.Q_Spell.Type);
		Assert.Null(cast.W_Spell.Element);
		Assert.Null(cast.W_Spell.Type);

		Play("key W", "wait 1");
		GameObject empty = Find("Spell Object(Clone)");
		// All three parts of the empty spell are inactive.
		Assert.All(new[] { "Strike", "Cone", "AOE" }, part => Assert.False(empty.transform.FindChild(part).gameObject.activeSelf));
		Play("wait 2");
		Assert.Null(Find("Spell Object(Clone)"));
	}
}
