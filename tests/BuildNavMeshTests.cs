using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuildNavMeshTests
{
	// A 10 by 10 ground on layer 8 with a gap across z 4..6 for x below 8, and an island at the far
	// corner that nothing joins; the grid covers it all.
	static BuildNavMesh Ground()
	{
		Host.Reset();
		Box(new Vector3(5, -0.5f, 2), new Vector3(10, 1, 4));
		Box(new Vector3(5, -0.5f, 8), new Vector3(10, 1, 4));
		Box(new Vector3(9, -0.5f, 5), new Vector3(2, 1, 2));
		Box(new Vector3(13.5f, -0.5f, 13.5f), new Vector3(1, 1, 1));
		BuildNavMesh navMesh = new GameObject("NavMesh").AddComponent<BuildNavMesh>();
		navMesh.transform.position = new Vector3(7, 0, 7);
		navMesh.size = 14;
		Host.Frame();
		return navMesh;
	}

	static void Box(Vector3 centre, Vector3 size)
	{
		GameObject ground = new GameObject("Ground") { layer = 8 };
		ground.transform.position = centre;
		ground.AddComponent<BoxCollider>().size = size;
	}

	static List<Vector3> Seek(Vector3 start, Vector3 end)
	{
		List<Vector3> found = null;
		BuildNavMesh.instance.SeekPath(start, end, path => found = path == null ? null : path.ToList());
		return found;
	}

	[Fact]
	public void PathGoesAroundTheGap()
	{
		Ground();
		List<Vector3> path = Seek(new Vector3(2.2f, 0, 1.7f), new Vector3(2.4f, 0, 9.1f));

		Assert.Equal(new Vector3(3.5f, 0, 2.5f), path.First());
		Assert.Equal(new Vector3(2.5f, 0, 9.5f), path.Last());
		Assert.Contains(path, p => p.x > 8 && p.z > 4 && p.z < 6);
		Assert.DoesNotContain(path, p => p.x < 8 && p.z > 4 && p.z < 6);
		// Each step is to one of the eight neighbours, and no shorter way exists than round the gap.
		for (int i = 1; i < path.Count; i++) Assert.True(Vector3.Distance(path[i - 1], path[i]) < 1.5f);
		Assert.Equal(13, path.Count);
	}

	[Fact]
	public void NoPathToAnUnjoinedCellOrOffTheGround()
	{
		Ground();
		Assert.Null(Seek(new Vector3(2, 0, 2), new Vector3(13.5f, 0, 13.5f)));
		Assert.Null(Seek(new Vector3(2, 0, 2), new Vector3(2, 0, 5)));
		Assert.Null(Seek(new Vector3(-3, 0, 2), new Vector3(2, 0, 8)));
	}
}
