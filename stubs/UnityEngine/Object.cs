//Stand-in for the Unity engine: objects, components and game objects, written from the game's calls.
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		//The scene load the object was made in; once another scene loads it reads as destroyed
		internal int m_sceneLoad = SceneManager.s_loadCount;

		public string name;

		//False for null or a destroyed object
		public static implicit operator bool(Object a_obj)
		{
			return !ReferenceEquals(a_obj, null) && a_obj.m_sceneLoad == SceneManager.s_loadCount;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;
		internal bool m_awake;

		public GameObject gameObject { get { return m_gameObject; } }

		public Transform transform { get { return m_gameObject.transform; } }

		public T GetComponent<T>() where T : Component
		{
			return m_gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		private bool m_activeSelf = true;

		public GameObject(string a_name)
		{
			name = a_name;
			transform = new Transform();
			transform.m_gameObject = this;
			Engine.s_objects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return m_activeSelf; } }

		public bool activeInHierarchy { get { return m_activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool a_value)
		{
			bool wasActive = activeInHierarchy;
			m_activeSelf = a_value;

			if(!wasActive && activeInHierarchy)
			{
				Engine.Awaken(this);
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.m_gameObject = this;
			m_components.Add(component);

			if(activeInHierarchy)
			{
				Engine.Awaken(this);
			}
			return component;
		}

		/// <summary>
		/// The transform is never added to m_components here, so GetComponent&lt;Transform&gt;()
		/// gives null in this stub, unlike Unity, which returns the transform.
		/// </summary>
		public T GetComponent<T>() where T : Component
		{
			foreach(Component component in m_components)
			{
				if(component is T)
				{
					return (T)component;
				}
			}
			return null;
		}
	}
}
