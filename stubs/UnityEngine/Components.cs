// Stand-in for the engine's (UnityEngine's) built-in components. No physics simulation, renderer or
// audio: bodies, wheels and collisions hold what the host sets, Physics.Raycast meets one flat ground
// at y = 0, and sources only note that they play. Not the engine.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float drag;
		public bool isKinematic;
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public Vector3 point;
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float rpm, steerAngle, motorTorque, brakeTorque;
		public float radius = 0.5f, suspensionDistance = 0.3f;
		public Vector3 center;
		public WheelFrictionCurve sidewaysFriction = new WheelFrictionCurve { stiffness = 1f };
		// What the host's physics sets: whether the wheel touches the ground, and its contact.
		public bool isGrounded;
		public WheelHit hit;

		public bool GetGroundHit(out WheelHit groundHit)
		{
			groundHit = hit;
			return isGrounded;
		}
	}

	public class Collision
	{
		public GameObject gameObject;
		public Vector3 relativeVelocity;
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			hit = default;
			var d = direction / direction.magnitude;
			if (origin.y < 0 || d.y >= 0 || origin.y / -d.y > distance)
				return false;
			hit.point = origin + d * (origin.y / -d.y);
			return true;
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		float level = 1f;
		public AudioClip clip;
		public bool mute, loop, isPlaying;
		public float pitch = 1f;
		public float volume { get => level; set => level = Mathf.Clamp(value, 0f, 1f); }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;

		// A plain orthographic camera looking along z.
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float aspect = (float)Screen.width / Screen.height;
			return transform.position + new Vector3((p.x / Screen.width * 2 - 1) * orthographicSize * aspect, (p.y / Screen.height * 2 - 1) * orthographicSize, p.z);
		}
	}

	public class Light : Behaviour { }

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
	}

	public class Animator : Behaviour
	{
		readonly System.Collections.Generic.Dictionary<string, bool> bools = new System.Collections.Generic.Dictionary<string, bool>();
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
	}
}
