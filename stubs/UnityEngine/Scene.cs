// Stand-in for the Unity engine: objects, components, the scene, coroutines and picking, as far as
// the game's scripts and the console player (player/) use them. Nothing is drawn and there is no
// physics engine: a ray is tested against axis-aligned boxes, rotation moves no child, and
// destroying an object stops none of its coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Copies a game object with its children and components, places the copy and puts it into the scene.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.SetInScene(true);
			return copy;
		}

		public static void Destroy(Object obj)
		{
			((GameObject)obj).SetInScene(false);
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Every object in the scene, children too; an object outside it (a prefab) is an asset.
		/// </summary>
		public static List<GameObject> scene = new List<GameObject>();

		public int layer;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public GUITexture guiTexture
		{
			get { return GetComponent<GUITexture>(); }
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (var component in components)
			{
				if (component is T found)
					return found;
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			return scene.Find(g => g.name == name);
		}

		/// <summary>
		/// Puts the object and its children into the scene, or takes them out.
		/// </summary>
		public void SetInScene(bool inScene)
		{
			scene.Remove(this);
			if (inScene)
				scene.Add(this);
			foreach (var child in transform.children)
				child.gameObject.SetInScene(inScene);
		}

		internal GameObject Copy(Transform parent)
		{
			var copy = new GameObject(name);
			copy.layer = layer;
			copy.components.Clear();
			foreach (var component in components)
				copy.components.Add(component.Copy(copy));
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.parent = parent;
			foreach (var child in transform.children.ToArray())
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public Renderer renderer
		{
			get { return gameObject.GetComponent<Renderer>(); }
		}

		/// <summary>
		/// Calls the named method, private or not; an exception from it is printed, as the engine logs it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			try
			{
				GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(e.InnerException);
			}
		}

		internal virtual Component Copy(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		/// <summary>
		/// The offset from the parent; a child's world position is its parent's plus this.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation.eulerAngles = value; }
		}

		public Transform Find(string childName)
		{
			return children.Find(c => c.gameObject.name == childName);
		}

		internal override Component Copy(GameObject owner)
		{
			var copy = (Transform)base.Copy(owner);
			copy.children = new List<Transform>();
			copy.parentTransform = null;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return new Coroutine(routine);
		}
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Copy(GameObject owner)
		{
			var copy = (Renderer)base.Copy(owner);
			copy.material = new Material();
			foreach (var texture in material.textures)
				copy.material.textures[texture.Key] = texture.Value;
			return copy;
		}
	}

	public class Material : Object
	{
		internal Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			return textures.TryGetValue(name, out var texture) ? texture : null;
		}
	}

	public class GUITexture : Component
	{
		public Texture texture;
	}

	public class Texture : Object
	{
	}

	public class GUISkin : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;

		public TextAsset(string text)
		{
			this.text = text;
		}

		public override string ToString()
		{
			return text;
		}
	}

	/// <summary>
	/// An axis-aligned box of this size around its transform's position.
	/// </summary>
	public class BoxCollider : Component
	{
		public Vector3 size;
	}

	public struct LayerMask
	{
		public int value;
	}

	public struct RaycastHit
	{
		public BoxCollider collider;
	}

	/// <summary>
	/// A perspective camera with a 60 degree vertical field of view, looking along +z from its position.
	/// </summary>
	public class Camera : Component
	{
		public static Camera main
		{
			get
			{
				foreach (var g in GameObject.scene)
				{
					if (g.GetComponent<Camera>() != null)
						return g.GetComponent<Camera>();
				}
				return null;
			}
		}

		/// <summary>
		/// The world size of a screen pixel at distance 1.
		/// </summary>
		static float Unit()
		{
			return 2 * (float)Math.Tan(Math.PI / 6) / Screen.height;
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			float unit = Unit();
			return new Ray(transform.position, new Vector3((point.x - Screen.width / 2f) * unit, (point.y - Screen.height / 2f) * unit, 1));
		}

		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			float unit = Unit();
			var d = point - transform.position;
			return new Vector3(d.x / d.z / unit + Screen.width / 2f, d.y / d.z / unit + Screen.height / 2f, d.z);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Finds the nearest box collider in the scene on a layer of the mask that the ray meets within maxDistance.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float nearest = maxDistance;
			foreach (var g in GameObject.scene)
			{
				var box = g.GetComponent<BoxCollider>();
				if (box == null || (layerMask >> g.layer & 1) == 0)
					continue;
				float enter = 0, leave = nearest;
				for (int i = 0; i < 3; i++)
				{
					float low = (box.transform.position[i] - box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
					float high = (box.transform.position[i] + box.size[i] / 2 - ray.origin[i]) / ray.direction[i];
					enter = Math.Max(enter, Math.Min(low, high));
					leave = Math.Min(leave, Math.Max(low, high));
				}
				if (enter <= leave && enter < nearest)
				{
					nearest = enter;
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// A routine runs at once up to its first yield; RunDue resumes it once what it yielded is over:
	/// null, the next frame; a WaitForSeconds, that much game time; a Coroutine, that one's end.
	/// </summary>
	public class Coroutine
	{
		public static List<Coroutine> running = new List<Coroutine>();

		IEnumerator routine;
		object waitFor;
		float since;
		bool done;

		internal Coroutine(IEnumerator routine)
		{
			this.routine = routine;
			Step();
			if (!done)
				running.Add(this);
		}

		void Step()
		{
			try
			{
				done = !routine.MoveNext();
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				done = true;
			}
			waitFor = done ? null : routine.Current;
			since = Time.time;
		}

		bool Due()
		{
			if (waitFor is WaitForSeconds wait)
				return Time.time - since >= wait.seconds - 0.0001f;
			if (waitFor is Coroutine other)
				return other.done;
			return true;
		}

		public static void RunDue()
		{
			foreach (var c in running.ToArray())
			{
				if (c.Due())
					c.Step();
			}
			running.RemoveAll(c => c.done);
		}
	}
}
