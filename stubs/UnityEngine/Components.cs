// Stand-in for the Unity engine: the built-in components, assets and physics the scripts use.
// Nothing is rendered or played; what the scripts read back is computed.
using System;

namespace UnityEngine
{
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }
	public class Texture : Object { public Texture(string name) { this.name = name; } }

	public class Material : Object
	{
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material sharedMaterial;
		Material instance;
		// As in Unity, the first use of material gives this renderer its own copy.
		public Material material { get { if (instance == null && sharedMaterial != null) instance = new Material(sharedMaterial.name) { mainTexture = sharedMaterial.mainTexture }; return instance; } }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Host.played.Add(clip.name + " at " + position); }
	}

	public class Light : Component { public float intensity = 1; }
	public class ParticleEmitter : Component { public bool emit = true; }
	public class GUITexture : Component { public Rect pixelInset; }
	public class GUIText : Component { public string text = ""; }

	// Looks straight down from its position; orthographicSize is the world distance from the
	// screen's centre to its top edge.
	public class Camera : Component
	{
		public float orthographicSize = 5;

		public static Camera main { get { GameObject found = GameObject.FindWithTag("MainCamera"); return found == null ? null : found.GetComponent<Camera>(); } }

		float PixelsPerUnit { get { return Screen.height / 2f / orthographicSize; } }

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 eye = transform.position;
			return new Vector3(Screen.width / 2f + (point.x - eye.x) * PixelsPerUnit, Screen.height / 2f + (point.z - eye.z) * PixelsPerUnit, eye.y - point.y);
		}

		public Ray ScreenPointToRay(Vector3 pixel)
		{
			Vector3 eye = transform.position;
			return new Ray(new Vector3(eye.x + (pixel.x - Screen.width / 2f) / PixelsPerUnit, eye.y, eye.z + (pixel.y - Screen.height / 2f) / PixelsPerUnit), Vector3.down);
		}
	}

	public class Collider : Component { public bool isTrigger; }

	// An axis-aligned box around its object.
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min { get { return transform.position + center - size / 2; } }
		internal Vector3 max { get { return transform.position + center + size / 2; } }

		internal bool Overlaps(BoxCollider other)
		{
			for (int i = 0; i < 3; i++)
				if (min[i] > other.max[i] || other.min[i] > max[i]) return false;
			return true;
		}

		internal bool Intersect(Ray ray, out float distance)
		{
			float near = 0, far = float.MaxValue;
			distance = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = ray.origin[i], d = ray.direction[i];
				if (Math.Abs(d) < 1E-09f) { if (o < min[i] || o > max[i]) return false; continue; }
				float t1 = (min[i] - o) / d, t2 = (max[i] - o) / d;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			// A ray that starts inside the box hits it here at distance 0, while Unity's raycast
			// does not report a collider that the ray starts inside.
			distance = near;
			return true;
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		}

		// The nearest box hit within distance on the mask's layers; layer 2 (Ignore Raycast) is
		// never hit.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			bool found = false;
			// Only box colliders are tested here, while Unity's raycast also hits other collider
			// shapes.
			foreach (BoxCollider box in Host.Colliders())
			{
				float t;
				int layer = box.gameObject.layer;
				if (layer == 2 || (layerMask & (1 << layer)) == 0 || !box.Intersect(ray, out t) || t > distance || (found && t >= hit.distance)) continue;
				found = true;
				hit = new RaycastHit { point = ray.origin + ray.direction * t, distance = t, collider = box };
			}
			return found;
		}
	}
}
