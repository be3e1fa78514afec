using UnityEngine;

// Drives the example's own scene: events in as the example reads them, frames run, the scene read back.
static class Scene
{
	public static void Play(params string[] events)
	{
		foreach (string line in events) Example.Apply(line);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	public static void Near(Vector3 expected, Vector3 actual, float within = 0.01f)
	{
		Xunit.Assert.True(Vector3.Distance(expected, actual) < within, "expected " + expected + ", was " + actual);
	}

	// The pixel over world (x, z), as the README gives it.
	public static string Mouse(float x, float z) { return "mouse " + (400 + 15 * x) + " " + (300 + 15 * z); }
}
