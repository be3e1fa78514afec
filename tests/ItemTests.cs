/*
 * Builds the example scene and checks potions through key presses, mouse walks and waits. Drinking
 * shows a drink object that expires and lowers the count, and drinking at zero only prints a
 * message. Walking onto a potion picks it up unless that count is at the cap, and the shrine
 * spawns a potion after its delay.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Scene;

public class ItemTests
{
	[Fact]
	public void DrinkingShowsTheDrinkAndCountsDownUntilNoneAreLeft()
	{
		Example.Build();
		Inventory inventory = Get<Inventory>("Guy");
		Play("key Alpha1", "wait 0.46");
		GameObject drink = Find("Health Drink(Clone)");
		// The drink object is parented to the player.
		Assert.Equal("Guy", drink.transform.parent.gameObject.name);
		Assert.Equal(1, inventory.numHealthPotions);
		Light light = drink.GetComponent<Light>();
		Assert.InRange(light.intensity, 0.9f, 1.1f);
		Play("wait 1");
		Assert.InRange(light.intensity, 0.9f, 1.1f);
		Play("wait 0.6");
		// Between 1.46 s and 2.06 s after the key, the drink is destroyed.
		Assert.True(drink == null);

		// Drinking the last health potion after a mana one leaves 1 mana potion and 0 health
		// potions.
		Play("key Alpha2", "key Alpha1", "wait 2.1");
		Assert.Equal(1, inventory.numManaPotions);
		Assert.Equal(0, inventory.numHealthPotions);
		StringWriter log = new StringWriter();
		TextWriter console = Console.Out;
		// Console output is captured to read the message, and the finally block restores it even
		// if Play throws.
		Console.SetOut(log);
		try { Play("key Alpha1", "wait 0.1"); }
		finally { Console.SetOut(console); }
		Assert.Equal(0, inventory.numHealthPotions);
		Assert.Equal("No more health potions left!", log.ToString().Trim());
		Assert.Null(Find("Health Drink(Clone)"));
	}

	[Fact]
	public void PotionsShowTheirTooltipAndArePickedUpBelowTheCap()
	{
		Example.Build();
		Inventory inventory = Get<Inventory>("Guy");
		Assert.Contains("gui box (230, 480, 100, 20) Health Potion", Host.Screen());

		Play(Mouse(-8, -12), "rclick", "wait 0.6");
		Assert.Equal(3, inventory.numHealthPotions);
		Assert.Null(Find("Health Potion"));
		// Host.played holds exactly one entry, the pickup sound at the potion's spot.
		Assert.Equal("Pickup at (-8.0, 0.0, -12.0)", Assert.Single(Host.played));
		Assert.DoesNotContain("Health Potion", Host.Screen());

		// With mana potions at the cap, walking over the mana potion leaves it on the ground and
		// its tooltip on screen.
		inventory.numManaPotions = inventory.maxPotions;
		Play(Mouse(-2, -12), "rclick", "wait 1");
		Assert.Equal(3, inventory.numManaPotions);
		Assert.NotNull(Find("Mana Potion"));
		Assert.Contains("Mana Potion", Host.Screen());
	}

	[Fact]
	public void TheShrineMakesOnePotionPerEntryAfterItsDelay()
	{
		Example.Build();
		// The first visit lingers 1.3 s at the shrine before leaving, and the second only 0.3 s.
		Play(Mouse(5, -15), "rclick", "wait 1.3", Mouse(5, -11), "rclick", "wait 0.5");
		Play(Mouse(5, -15), "rclick", "wait 0.3", Mouse(5, -11), "rclick", "wait 0.5");
		Assert.Null(Find("Health Potion(Clone)"));
		Play("wait 1");
		Near(new Vector3(5, 0, -15), Find("Health Potion(Clone)").transform.position);
		// Only one potion clone exists after both visits.
		Assert.Single(Regex.Matches(Host.Screen(), @"Health Potion\(Clone\)"));
	}
}
