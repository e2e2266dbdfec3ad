/** Stand-in for the Unity engine: renderers, animation, sound, sphere colliders, the camera looking straight down and its raycasts **/
using System;
using System.Linq;

namespace UnityEngine
{
	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		internal override Component Clone(GameObject owner)
		{
			Renderer copy = (Renderer)base.Clone(owner);
			copy.material = new Material { color = material.color };
			return copy;
		}
	}

	public enum WrapMode { Once, Loop }

	public class Animation : Component
	{
		public WrapMode wrapMode;
		internal string playing;

		public void CrossFade(string animation) => playing = animation;
	}

	public class AudioClip : Object { }

	/** Sounds go to standard output as they play **/
	public class AudioSource : Component
	{
		private bool playing;

		public void Play()
		{
			playing = true;
			Console.WriteLine("sound: " + gameObject.name + " plays");
		}

		public void Stop()
		{
			if (playing) Console.WriteLine("sound: " + gameObject.name + " stops");
			playing = false;
		}

		public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
	}

	/** A sphere of radius scaled with its object **/
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;

		internal float size => radius * Math.Abs(transform.localScale.x);
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction * (1 / direction.magnitude);
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	/** Looks straight down: screen point (x, y) is world (x, 0, y) **/
	public class Camera : Component
	{
		public static Camera main => Engine.objects.Where(go => go.active).Select(go => go.GetComponent<Camera>()).FirstOrDefault(camera => camera != null);

		public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, transform.position.y, position.y), new Vector3(0, -1, 0));
	}

	public static class Physics
	{
		/** The nearest collider of an active object that the ray meets **/
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				Collider sphere = go.collider;
				if (!go.active || sphere == null) continue;
				Vector3 o = ray.origin - sphere.transform.position;
				float b = o.x * ray.direction.x + o.y * ray.direction.y + o.z * ray.direction.z;
				float discriminant = b * b - (o.magnitude * o.magnitude - sphere.size * sphere.size);
				if (discriminant < 0) continue;
				float distance = -b - (float)Math.Sqrt(discriminant);
				if (distance >= 0 && distance < nearest)
				{
					nearest = distance;
					hit.collider = sphere;
				}
			}
			return hit.collider != null;
		}
	}

	public static class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}
}
