//Stand-in for the Unity engine's frame loop and scenes; Engine.Step is the stand-in's own call.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 in this stub, unlike Unity, which reports the current window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Engine
	{
		internal static List<GameObject> s_objects = new List<GameObject>();
		private static HashSet<(CircleCollider2D, CircleCollider2D)> s_touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		//One frame: Update to every enabled script on an active object, then OnTriggerEnter2D for colliders that began to overlap
		public static void Step(float a_deltaTime)
		{
			Time.deltaTime = a_deltaTime;
			Time.time += a_deltaTime;

			foreach(Component component in Components())
			{
				if(component is MonoBehaviour && Runs(component))
				{
					Send(component, "Update");
				}
			}

			List<CircleCollider2D> colliders = new List<CircleCollider2D>();
			foreach(Component component in Components())
			{
				if(component is CircleCollider2D && Runs(component))
				{
					colliders.Add((CircleCollider2D)component);
				}
			}

			HashSet<(CircleCollider2D, CircleCollider2D)> touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for(int i = 0; i < colliders.Count; i++)
			{
				for(int j = i + 1; j < colliders.Count; j++)
				{
					CircleCollider2D a = colliders[i], b = colliders[j];
					Vector3 offset = a.transform.position - b.transform.position;
					offset.z = 0;
					// Any two overlapping circle colliders trigger here, measured in x and y with
					// the x scale only, with no isTrigger or Rigidbody2D check, both of which
					// Unity requires.
					if(offset.magnitude < a.radius * a.transform.localScale.x + b.radius * b.transform.localScale.x)
					{
						touching.Add((a, b));
						if(!s_touching.Contains((a, b)))
						{
							Enter(a, b);
							Enter(b, a);
						}
					}
				}
			}
			s_touching = touching;
		}

		//Awake to each script of an object active in hierarchy, then to its children, the first time each is active
		internal static void Awaken(GameObject a_obj)
		{
			foreach(Component component in a_obj.m_components.ToArray())
			{
				if(!component.m_awake && a_obj.activeInHierarchy)
				{
					component.m_awake = true;
					Send(component, "Awake");
				}
			}
			for(int i = 0; i < a_obj.transform.childCount; i++)
			{
				if(a_obj.transform.GetChild(i).gameObject.activeInHierarchy)
				{
					Awaken(a_obj.transform.GetChild(i).gameObject);
				}
			}
		}

		//Calls a message by name, private or public
		internal static void Invoke(Component a_component, MethodInfo a_method, object[] a_args)
		{
			a_method.Invoke(a_component, BindingFlags.DoNotWrapExceptions, null, a_args, null);
		}

		internal static MethodInfo Method(Component a_component, string a_name)
		{
			return a_component.GetType().GetMethod(a_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		}

		private static void Send(Component a_component, string a_message, params object[] a_args)
		{
			MethodInfo method = Method(a_component, a_message);
			if(method != null)
			{
				Invoke(a_component, method, a_args);
			}
		}

		private static void Enter(Collider2D a_collider, Collider2D a_other)
		{
			foreach(Component component in a_collider.gameObject.m_components.ToArray())
			{
				if(component is MonoBehaviour && Runs(component) && a_other.gameObject.activeInHierarchy)
				{
					Send(component, "OnTriggerEnter2D", a_other);
				}
			}
		}

		private static bool Runs(Component a_component)
		{
			return ((Behaviour)a_component).enabled && a_component.gameObject.activeInHierarchy;
		}

		private static List<Component> Components()
		{
			List<Component> components = new List<Component>();
			foreach(GameObject obj in s_objects)
			{
				components.AddRange(obj.m_components);
			}
			return components;
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static int s_loadCount;
		internal static string s_activeScene = "";

		//Drops every object, which then reads as destroyed, and makes a_name the active scene
		public static void LoadScene(string a_name)
		{
			s_loadCount++;
			s_activeScene = a_name;
			// Objects are dropped at once and get no OnDestroy here, while Unity finishes the load
			// in the next frame.
			Engine.s_objects.Clear();
		}
	}
}
