// Stand-in for Unity's engine: an object of a scene, made of components.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool keep;
		bool active = true;

		public GameObject (string name) : this (name, true)
		{
		}

		internal GameObject (string name, bool live)
		{
			this.name = name;
			AddComponent<Transform> ();
			if (live)
				Host.objects.Add (this);
		}

		public Transform transform { get { return (Transform)components [0]; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			bool was = active;
			active = value;
			// Only this object's scripts get OnEnable, and nothing ever gets OnDisable; Unity also
			// notifies active children and sends OnDisable on deactivation.
			if (value && !was)
				Host.Send (this, "OnEnable");
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T ();
			component.gameObject = this;
			components.Add (component);
			Host.Send (component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component component in components)
				if (component is T found)
					return found;
			return null;
		}
	}
}
