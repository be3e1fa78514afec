/*
 * Builds the example scene and feeds it mouse, click and wait events through Scene, then reads
 * back positions and facings. It checks that the enemy routes around the gap, halts within reach
 * of the player and chases again when he moves, and that right clicks set the player's walk target
 * and carry him over the ground and the raised part.
 */
using UnityEngine;
using Xunit;
using static Scene;

public class ChaseTests
{
	[Fact]
	public void EnemyComesRoundTheGapHaltsInRangeAndFollowsAgain()
	{
		Example.Build();
		Transform enemy = Find("Enemy").transform, guy = Find("Guy").transform;
		EnemyMovement movement = enemy.GetComponent<EnemyMovement>();
		EnemySeeker seeker = enemy.GetComponent<EnemySeeker>();
		// Part way along its route, the enemy follows a fresh one, made as the player walks, from its start.
		Play("wait 0.3", Mouse(-5, -7), "rclick");
		// Right after the click, the enemy's movement target is the first point of the seeker's
		// fresh route.
		Assert.Equal(seeker.route[0], movement.targetPosition);
		// The loop is capped at 500 frames of 0.02 s, about 10 s, so it ends even if the enemy
		// never halts.
		for (int frame = 0; frame < 500 && !movement.standStill; frame++)
		{
			Vector3 before = enemy.position;
			Play("wait 0.02");
			// Any frame that takes the enemy from z >= 0 to z < 0 must be at x > 9, which is the
			// open side of the gap.
			if (before.z >= 0 && enemy.position.z < 0) Assert.True(enemy.position.x > 9, "crossed the gap at " + enemy.position);
		}
		Assert.True(enemy.position.z < 0);
		Assert.InRange(Vector3.Distance(enemy.position, guy.position), 0, 3);
		Vector3 halted = enemy.position;
		Play("wait 0.5");
		Assert.Equal(halted, enemy.position);

		Play(Mouse(-15, -15), "rclick", "wait 1");
		Vector3 last = enemy.position;
		Play("wait 0.1");
		Assert.False(movement.standStill);
		// The step direction over the last 0.1 s must be non-zero and lie within 0.2 of where the
		// enemy faces.
		Vector3 way = (enemy.position - last).normalized, facing = enemy.rotation * Vector3.forward;
		Assert.True(way.magnitude > 0.5f && Vector3.Distance(way, facing) < 0.2f, way + " facing " + facing);
	}

	[Fact]
	public void RightClickWalksThePlayerOverTheGroundAndTheRaisedPart()
	{
		Example.Build();
		Transform guy = Find("Guy").transform;
		Movement movement = guy.GetComponent<Movement>();
		Play(Mouse(0, 0), "rclick");
		Assert.Equal(new Vector3(-5, 1, -8), movement.targetPosition);

		Play(Mouse(-5, -16), "rclick", "wait 0.46");
		Near(new Vector3(-5, 1, -13), guy.position);
		// After 0.46 s walking toward a click further south, the player faces -z within 0.05.
		Near(new Vector3(0, 0, -1), guy.rotation * Vector3.forward, 0.05f);

		Play(Mouse(-15, 11), "rclick", "wait 3");
		Near(new Vector3(-15, 1.5f, 11), guy.position);
	}
}
