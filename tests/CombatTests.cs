/*
 * Builds the example scene, waits 6 s and casts spells at the enemy, reading the combat text, the
 * health bar width and what Host.Screen lists. It then checks the damage formula for each spell
 * type, and that Y spawns an enemy only on the ground.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

public class CombatTests
{
	[Fact]
	public void SpellsHitTheEnemyUntilItDiesWithItsBar()
	{
		Example.Build();
		Play("wait 6");
		GameObject enemy = Find("Enemy");
		EnemyStats stats = enemy.GetComponent<EnemyStats>();
		// At full health the bar is 40 pixels wide.
		Assert.Equal(40, Get<GUITexture>("Health Bar(Clone)").pixelInset.width);

		Play("key Q", Mouse(enemy.transform.position.x, enemy.transform.position.z), "down", "wait 0.1");
		GUIText number = Get<GUIText>("Combat Text(Clone)");
		Assert.Equal(stats.healthMax - stats.healthCurrent, float.Parse(number.text));
		Play("wait 0.3");
		Assert.Single(Regex.Matches(Host.Screen(), "Combat Text"));
		// The width scales with health: for example, 70 of 100 health gives 40 * 70 / 100 = 28
		// pixels.
		Assert.Equal(40 * stats.healthCurrent / stats.healthMax, Get<GUITexture>("Health Bar(Clone)").pixelInset.width, 3);
		float floated = number.transform.position.y;
		Play("wait 0.2");
		Assert.Equal(2, Regex.Matches(Host.Screen(), "Combat Text").Count);
		Assert.True(number.transform.position.y > floated);

		Play("wait 3");
		// The engine's == treats a destroyed object as null, so this holds once the enemy is gone.
		Assert.True(enemy == null);
		Assert.Null(Find("Health Bar(Clone)"));
	}

	[Fact]
	public void SpellDamageByType()
	{
		Example.Build();
		PlayerStats stats = Get<PlayerStats>("Guy");
		// 20 base + 2500 spell power + 500 attunement, times the type's factor, doubled on a crit,
		// plus 1 to a tenth of that at random.
		foreach (var typeFactor in new[] { ("Strike", 2.0f), ("Cone", 1.0f), ("Nova", 0.5f) })
		{
			// For Strike, plain is 3020 * 2 = 6040, so the damage lies in 6040..6645 or, on a
			// crit, in 12080..13289.
			float damage = stats.SpellDamage(20, typeFactor.Item1, "Fire"), plain = 3020 * typeFactor.Item2;
			Assert.True((damage >= plain && damage <= plain * 1.1f + 1) || (damage >= 2 * plain && damage <= 2.2f * plain + 1), typeFactor.Item1 + " " + damage);
		}
		// A type outside the three factors gives damage between 0 and 1.
		Assert.InRange(stats.SpellDamage(20, "Ball", "Fire"), 0, 1);
	}

	[Fact]
	public void YSpawnsAnEnemyOnTheGroundOnly()
	{
		Example.Build();
		Play(Mouse(0, -12), "key Y");
		Assert.Equal(new Vector3(0, 0, -12), Find("Enemy(Clone)").transform.position);
		Play("wait 0.1", Mouse(0, 0), "key Y", "wait 0.1");
		string screen = Host.Screen();
		// A second Y over the raised centre spawns nothing, so there is one clone, and there are
		// two bars: the first enemy's and the clone's.
		Assert.Single(Regex.Matches(screen, @"Enemy\(Clone\)"));
		Assert.Equal(2, Regex.Matches(screen, @"Health Bar\(Clone\)").Count);
	}
}
