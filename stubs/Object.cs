// Stands in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the members the scripts call, and AddComponent for the host that
// lays out the scenes. The world these objects live in, and its frame loop, is Engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void Destroy (Object obj) {
			// Only a GameObject is queued. A component passed here is ignored, whereas Unity's
			// Destroy removes that component from its object.
			if (obj is GameObject go) { Engine.doomed.Add(go); }
		}

		public static void DontDestroyOnLoad (Object target) {
			Transform t = (target as GameObject ?? ((Component)target).gameObject).transform;
			while (t.parent != null) { t = t.parent; }
			Engine.kept.Add(t.gameObject);
		}

		public static Object[] FindObjectsOfType (Type type) {
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject from = original as GameObject ?? ((Component)original).gameObject;
			// The copy keeps the original's name, where Unity gives it a (Clone) suffix.
			GameObject copy = from.Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (copy.activeSelf) { Engine.Wake(copy); }
			return original is GameObject ? copy : copy.components[from.components.IndexOf((Component)original)];
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool gone;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => !gone && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public T GetComponent<T> () {
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>The host's way to lay out a scene; a required component is added first.</summary>
		public T AddComponent<T> () where T : Component {
			return (T)Add(typeof(T));
		}

		Component Add (Type type) {
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (!components.Any(need.type.IsInstanceOfType)) { Add(need.type); }
			}
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building && activeInHierarchy && c is MonoBehaviour mb) { Engine.Wake(mb); }
			return c;
		}

		public void SetActive (bool value) {
			if (activeSelf == value) { return; }
			bool was = activeInHierarchy;
			activeSelf = value;
			if (Engine.building || was == activeInHierarchy) { return; }
			if (value) { Engine.Wake(this); } else { Engine.Sleep(this); }
		}

		public void SendMessage (string methodName, object value = null) {
			if (!Engine.Tell(this, methodName, value)) { Debug.Log("SendMessage " + methodName + " has no receiver! (" + name + ")"); }
		}

		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) {
			// Any tag is accepted here, and an unused one gives null, unlike Unity, which throws
			// for a tag not defined in the project.
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		internal GameObject Copy (Transform parent) {
			GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) {
				Component clone = c.Clone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			foreach (Transform child in transform.children.ToList()) { child.gameObject.Copy(copy.transform); }
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;

		public T GetComponent<T> () {
			return gameObject.GetComponent<T>();
		}

		public void SendMessage (string methodName, object value = null) {
			gameObject.SendMessage(methodName, value);
		}

		internal virtual Component Clone () {
			// A shallow copy: a field pointing at the original object or its children still points
			// there in the copy, whereas Unity's Instantiate repoints such references to the
			// copied objects.
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awake, started;

		/// <summary>Calls the method by name after that many seconds of game time.</summary>
		public void Invoke (string methodName, float time) {
			Engine.invokes.Add((this, methodName, Engine.time + time));
		}

		/// <summary>Drops this script's pending calls of the method.</summary>
		public void CancelInvoke (string methodName) {
			Engine.invokes.RemoveAll(v => v.mb == this && v.method == methodName);
		}

		internal override Component Clone () {
			MonoBehaviour clone = (MonoBehaviour)base.Clone();
			clone.awake = clone.started = false;
			return clone;
		}
	}

	public class Transform : Component {
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting it keeps the world position and rotation.</summary>
		public Transform parent {
			get { return up; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		internal Vector3 lossyScale => up == null ? localScale : Vector3.Scale(up.lossyScale, localScale);

		public Vector3 position {
			get { return up == null ? localPosition : up.position + up.rotation * Vector3.Scale(up.lossyScale, localPosition); }
			set { localPosition = up == null ? value : Vector3.Unscale(up.rotation.Inverse() * (value - up.position), up.lossyScale); }
		}

		public Quaternion rotation {
			get { return up == null ? localRotation : up.rotation * localRotation; }
			set { localRotation = up == null ? value : up.rotation.Inverse() * value; }
		}

		public Vector3 eulerAngles {
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public int childCount => children.Count;

		public Transform GetChild (int index) {
			return children[index];
		}

		public Transform FindChild (string name) {
			return children.FirstOrDefault(c => c.gameObject.name == name);
		}

		public void Translate (Vector3 translation) {
			position = position + rotation * translation;
		}

		public void Rotate (Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers);
		}

		/// <summary>Turns the forward axis towards the target, keeping the world up.</summary>
		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			if (d.magnitude > 0f) {
				rotation = Quaternion.Euler(-MathF.Asin(d.y / d.magnitude) * Mathf.Rad2Deg, MathF.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0f);
			}
		}
	}
}
