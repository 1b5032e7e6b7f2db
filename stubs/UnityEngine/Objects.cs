// Stand-in for Unity's scene objects (Unity cannot run here): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, with only the members that src/ and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		// A destroyed object compares equal to null and converts to false, as in Unity.
		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();

		// src/ destroys and keeps whole GameObjects only.
		public static void Destroy(Object obj, float t = 0) => Engine.Destroy((GameObject) obj, t);

		/// <summary>
		/// A component passed here throws InvalidCastException. Unity accepts a component and keeps
		/// its whole hierarchy.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) => ((GameObject) target).transform.root.gameObject.kept = true;

		public static T[] FindObjectsOfType<T>() => Engine.Live().SelectMany(g => g.components).OfType<T>().ToArray();

		// Copies the object with its children, components and field values; references inside the
		// copied tree point at the copies. The copy is a root at the given place.
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			var source = (original as Component)?.gameObject ?? (GameObject) (Object) original;
			var copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(source, null, copies);
			copy.name = source.name + "(Clone)";
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			foreach (var component in copies.Values.OfType<Component>()) {
				for (Type type = component.GetType(); type != typeof(Object); type = type.BaseType) {
					foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if (field.GetValue(component) is Object value && copies.TryGetValue(value, out var mapped)) {
							field.SetValue(component, mapped);
						}
					}
				}
			}
			return (T) copies[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
		{
			var copy = new GameObject(source.name);
			copy.SetActive(source.activeSelf);
			copy.transform.localScale = source.transform.localScale;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copies[source] = copy;
			copies[source.transform] = copy.transform;
			foreach (var component in source.components.Where(c => !(c is Transform))) {
				// MemberwiseClone copies every field, including private and non-serialized ones,
				// and leaves arrays and lists shared with the original. Unity copies only
				// serialized fields and gives the copy its own arrays and lists.
				var clone = (Component) component.MemberwiseClone();
				if (clone is MonoBehaviour script) {
					script.awake = script.started = false;
				}
				copy.components.Add(clone);
				copies[component] = clone;
			}
			foreach (Transform child in source.transform) {
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}
	}

	public class GameObject : Object
	{
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
		public bool active { get => activeInHierarchy; set => SetActive(value); }
		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
		public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

		public Component AddComponent(Type type)
		{
			var component = (Component) Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

		// Finds an active object by name, or by a path of names ("Canvas/HEALTH").
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (var go in Engine.Live().Where(g => g.name == path[0])) {
				Transform found = path.Length == 1 ? go.transform : go.transform.Find(string.Join("/", path.Skip(1)));
				if (found && found.gameObject.activeInHierarchy) {
					return found.gameObject;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => gameObject.GetComponent(type);
		public Component GetComponent(string type) => gameObject.GetComponent(type);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => this && enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake, started;

		public static void print(object message) => Debug.Log(message);

		public void Invoke(string methodName, float time) => Engine.Invoke(this, methodName, time, -1);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Invoke(this, methodName, time, repeatRate);

		/// <summary>
		/// Unlike Unity's StartCoroutine, this returns no Coroutine that could later be passed to
		/// StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		public void StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);
	}

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value); }
		public Transform root => parent is null ? this : parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Vector3 lossyScale => parent is null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		public Vector3 position {
			get => parent is null ? localPosition : parent.TransformPoint(localPosition);
			set {
				if (parent is null) {
					localPosition = value;
				} else {
					Vector3 local = Quaternion.Inverse(parent.rotation) * (value - parent.position), scale = parent.lossyScale;
					localPosition = new Vector3(local.x / scale.x, local.y / scale.y, local.z / scale.z);
				}
			}
		}

		public Quaternion rotation {
			get => parent is null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent is null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 up => rotation * Vector3.up;

		public void SetParent(Transform newParent) => SetParent(newParent, true);

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 oldPosition = position;
			Quaternion oldRotation = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = newParent;
			newParent?.children.Add(this);
			if (worldPositionStays) {
				position = oldPosition;
				rotation = oldRotation;
			}
		}

		public Vector3 TransformPoint(Vector3 point) => position + rotation * Vector3.Scale(lossyScale, point);
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
		public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);

		public Transform Find(string name)
		{
			Transform found = this;
			foreach (string part in name.Split('/')) {
				found = found.children.FirstOrDefault(c => c.name == part);
				if (found is null) {
					return null;
				}
			}
			return found;
		}

		// Child by child by index, as Unity's, so a loop that reparents children does not throw.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < childCount; i++) {
				yield return GetChild(i);
			}
		}
	}
}
