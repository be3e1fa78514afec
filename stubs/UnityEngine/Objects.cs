// Stand-in for the Unity engine: objects, components, transforms and MonoBehaviour. It renders
// nothing; the scripts' messages are run by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastID;
		readonly int id = ++lastID;
		internal bool destroyed;
		public string name;

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destroying a component throws an invalid cast here, unlike Unity, which removes just
		/// that component from its object.
		/// </summary>
		public static void Destroy(Object obj) { Host.destroyQueue.Add((GameObject)obj); }

		// Clones the whole hierarchy; public fields are copied, and those that point into the
		// original hierarchy are pointed at the clone's counterpart.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only public fields reach the clone here, and fields holding other reference types
			// keep the clone's defaults, unlike Unity, which also copies serialized private fields
			// and serializable classes.
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = Copy((GameObject)original, map);
			clone.name += "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						object value = field.GetValue(pair.Key);
						if (value is Object && map.ContainsKey((Object)value)) value = map[(Object)value];
						else if (value is Array) value = ((Array)value).Clone();
						else if (value != null && !(value is Object) && !(value is string) && !value.GetType().IsValueType) continue;
						field.SetValue(pair.Value, value);
					}
			foreach (Object copy in map.Values)
				if (copy is MonoBehaviour && ((MonoBehaviour)copy).gameObject.activeInHierarchy) Host.Awake((MonoBehaviour)copy);
			return clone;
		}

		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components)
				if (!(component is Transform)) map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, map).transform.Attach(copy.transform);
			return copy;
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }
		internal Component Attach(Component component) { component.gameObject = this; components.Add(component); return component; }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public void SetActive(bool value) { activeSelf = value; }
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(o => o.name == name); }
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Host.Active().FirstOrDefault(o => o.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		internal Vector3 localPosition;
		internal Quaternion localRotation = Quaternion.identity;
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// There is no scale in this stub, so world position ignores it, unlike Unity, where
			// the parent's scale stretches the local offset.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { Vector3 keptPosition = position; Quaternion keptRotation = rotation; Attach(value); position = keptPosition; rotation = keptRotation; }
		}

		internal void Attach(Transform newParent)
		{
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.gameObject.name == name); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 direction = worldPosition - position;
			if (direction != Vector3.zero) rotation = Quaternion.LookRotation(direction, Vector3.up);
		}
	}
}
