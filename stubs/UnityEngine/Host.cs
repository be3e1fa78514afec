// Stand-in for the Unity engine: the host's side, not Unity API. It keeps prefabs out of the
// scene, sets each frame's input, runs frames of a fixed step with Unity's message order, and
// prints what the screen shows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		public const float step = 0.02f;
		public static List<string> played = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<GameObject> destroyQueue = new List<GameObject>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<Tuple<BoxCollider, BoxCollider>> touching = new HashSet<Tuple<BoxCollider, BoxCollider>>();
		static int frameCount;

		class Coroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float resumeAt;
			public int frame;
		}

		public static void Reset()
		{
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			touching.Clear();
			played.Clear();
			frameCount = 0;
			Time.time = 0;
			Input.held = new bool[3];
		}

		// Takes the object and its children out of the scene; Instantiate copies it back in.
		public static void Prefab(GameObject prefab)
		{
			objects.Remove(prefab);
			foreach (Transform child in prefab.transform.children) Prefab(child.gameObject);
		}

		public static void Key(KeyCode key)
		{
			Input.pressed.Add(key);
			Event.current.keyCode = key;
			Frame();
			Input.released.Add(key);
			Frame();
		}

		public static void Type(string text) { Input.typed = text; Frame(); }
		public static void Mouse(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); Frame(); }
		public static void Button(int button, bool down) { Input.buttonPressed[button] = down && !Input.held[button]; Input.held[button] = down; Frame(); }
		public static void Wait(float seconds) { for (int i = Mathf.RoundToInt(seconds / step); i > 0; i--) Frame(); }

		internal static List<GameObject> Active() { return objects.Where(o => o.activeInHierarchy).ToList(); }
		internal static List<BoxCollider> Colliders() { return Active().Select(o => o.GetComponent<BoxCollider>()).Where(c => c != null).ToList(); }

		static bool Live(MonoBehaviour behaviour) { return !behaviour.destroyed && behaviour.gameObject.activeInHierarchy; }

		internal static void Awake(MonoBehaviour behaviour)
		{
			behaviour.awoken = true;
			Send(behaviour, "Awake");
		}

		static void Send(MonoBehaviour behaviour, string message, object argument = null)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null) return;
			try { method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null); }
			catch (Exception e) { Console.WriteLine(e.GetType().Name + " in " + behaviour.GetType().Name + "." + message + ": " + e.Message); }
		}

		static void SendAll(GameObject target, string message, object argument)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, message, argument);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Resume(new Coroutine { owner = owner, routine = routine });
		}

		static void Resume(Coroutine coroutine)
		{
			coroutines.Remove(coroutine);
			try
			{
				if (!coroutine.routine.MoveNext()) return;
			}
			catch (Exception e) { Console.WriteLine(e.GetType().Name + " in " + coroutine.owner.GetType().Name + " coroutine: " + e.Message); return; }
			WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
			coroutine.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
			coroutine.frame = frameCount;
			coroutines.Add(coroutine);
		}

		// One frame: Start for new components, physics messages, Update, coroutines, LateUpdate,
		// OnGUI, then the frame's Destroys.
		public static void Frame()
		{
			frameCount++;
			// Every frame lasts exactly the fixed step here, unlike Unity, where deltaTime is the
			// time the previous frame actually took.
			Time.deltaTime = step;
			Time.time = frameCount * step;
			List<MonoBehaviour> live = Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour behaviour in live.Where(b => !b.awoken)) Awake(behaviour);
			foreach (MonoBehaviour behaviour in live.Where(b => !b.started && Live(b))) { behaviour.started = true; Send(behaviour, "Start"); }
			Physics();
			foreach (MonoBehaviour behaviour in live) if (Live(behaviour)) Send(behaviour, "Update");
			foreach (Coroutine coroutine in coroutines.ToList())
				if (coroutine.frame < frameCount && Time.time >= coroutine.resumeAt - step / 2 && Live(coroutine.owner)) Resume(coroutine);
			foreach (MonoBehaviour behaviour in live) if (Live(behaviour)) Send(behaviour, "LateUpdate");
			GUI.drawn.Clear();
			// OnGUI runs once a frame here, while Unity calls it at least twice each frame, for
			// layout and for repaint, and again for each input event.
			foreach (MonoBehaviour behaviour in live) if (Live(behaviour)) Send(behaviour, "OnGUI");
			foreach (GameObject gone in destroyQueue.ToList()) Remove(gone);
			destroyQueue.Clear();
			Input.pressed.Clear();
			Input.released.Clear();
			Input.buttonPressed = new bool[3];
			Input.typed = "";
			Event.current.keyCode = KeyCode.None;
		}

		static void Remove(GameObject gone)
		{
			gone.destroyed = true;
			objects.Remove(gone);
			gone.transform.Attach(null);
			foreach (Component component in gone.components) component.destroyed = true;
			foreach (Transform child in gone.transform.children.ToList()) Remove(child.gameObject);
		}

		// Triggers: OnTriggerEnter on the first frame of an overlap, OnTriggerStay on each. An
		// emitting ParticleEmitter reaches every collider its own collider overlaps.
		static void Physics()
		{
			List<BoxCollider> boxes = Colliders();
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
				{
					BoxCollider a = boxes[i], b = boxes[j];
					// Any overlapping pair with a trigger gets messages here. Unity also needs a
					// Rigidbody on one of the two objects.
					if (!(a.isTrigger || b.isTrigger) || !a.Overlaps(b)) continue;
					Tuple<BoxCollider, BoxCollider> pair = Tuple.Create(a, b);
					now.Add(pair);
					if (!touching.Contains(pair)) { SendAll(a.gameObject, "OnTriggerEnter", b); SendAll(b.gameObject, "OnTriggerEnter", a); }
					SendAll(a.gameObject, "OnTriggerStay", b);
					SendAll(b.gameObject, "OnTriggerStay", a);
				}
			touching = now;
			foreach (BoxCollider reach in boxes.Where(c => c.GetComponent<ParticleEmitter>() != null && c.GetComponent<ParticleEmitter>().emit))
				foreach (BoxCollider box in boxes)
					if (box != reach && reach.Overlaps(box)) SendAll(box.gameObject, "OnParticleCollision", reach.gameObject);
		}

		// Each active object with its position and what it shows or sounds, then the GUI drawn in the
		// last frame.
		public static string Screen()
		{
			StringBuilder screen = new StringBuilder();
			foreach (GameObject shown in Active())
			{
				string path = shown.name;
				for (Transform up = shown.transform.parent; up != null; up = up.parent) path = up.gameObject.name + "/" + path;
				screen.Append(path + " " + shown.transform.position);
				Vector3 facing = shown.transform.rotation * Vector3.forward;
				if (shown.transform.rotation.w < 0.9999f && shown.transform.rotation.w > -0.9999f) screen.Append(" facing " + Math.Round(Math.Atan2(facing.x, facing.z) * 180 / Math.PI));
				Light light = shown.GetComponent<Light>();
				AudioSource audio = shown.GetComponent<AudioSource>();
				ParticleEmitter emitter = shown.GetComponent<ParticleEmitter>();
				Renderer renderer = shown.GetComponent<Renderer>();
				if (light != null) screen.Append(" light " + light.intensity.ToString("0.00"));
				if (audio != null && audio.isPlaying) screen.Append(" sound " + audio.clip.name + " " + audio.volume.ToString("0.00"));
				if (emitter != null && emitter.emit) screen.Append(" emitting");
				if (renderer != null && renderer.material != null && renderer.material.mainTexture != null) screen.Append(" texture " + renderer.material.mainTexture.name);
				if (shown.GetComponent<GUITexture>() != null) screen.Append(" bar " + shown.GetComponent<GUITexture>().pixelInset.width.ToString("0.0"));
				if (shown.GetComponent<GUIText>() != null) screen.Append(" text " + shown.GetComponent<GUIText>().text);
				screen.AppendLine();
			}
			foreach (string drawn in GUI.drawn) screen.AppendLine("gui " + drawn);
			foreach (string clip in played) screen.AppendLine("played " + clip);
			played.Clear();
			return screen.ToString();
		}
	}
}
