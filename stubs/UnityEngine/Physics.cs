// Plain stand-in for Unity's maths, bodies, colliders, cameras and ray casts: no simulation; rays
// meet box colliders only, and the host's part sends the trigger and collision messages.
using System;
using System.Linq;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		internal float this[int axis] => axis == 0 ? x : axis == 1 ? y : z;
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion Euler(float x, float y, float z) => About(0, 1, 0, y) * About(1, 0, 0, x) * About(0, 0, 1, z);
		static Quaternion About(float ax, float ay, float az, float degrees) {
			float sin = (float)Math.Sin(degrees * Math.PI / 360);
			return new Quaternion(ax * sin, ay * sin, az * sin, (float)Math.Cos(degrees * Math.PI / 360));
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var turned = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
			return new Vector3(turned.x, turned.y, turned.z);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
	}

	public struct Ray {
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public class WheelCollider : Collider {
		public float steerAngle, motorTorque, brakeTorque, rpm;
	}

	public class Rigidbody : Component {
		public float mass = 1;
		public bool isKinematic;
		public Vector3 centerOfMass;
	}

	public class Collision {
		public GameObject gameObject;
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);

		/// <summary>A box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = default;
			foreach (var box in GameObject.Active<BoxCollider>().Where(b => b.enabled)) {
				var min = box.transform.position + box.center - box.size * 0.5f;
				var max = min + box.size;
				float near = float.NegativeInfinity, far = float.PositiveInfinity;
				for (int axis = 0; axis < 3; axis++) {
					float toMin = (min[axis] - origin[axis]) / direction[axis], toMax = (max[axis] - origin[axis]) / direction[axis];
					near = Math.Max(near, Math.Min(toMin, toMax));
					far = Math.Min(far, Math.Max(toMin, toMax));
				}
				// The distance is near, counted in lengths of the unnormalized direction; Unity
				// normalizes the direction and reports the distance in world units.
				if (near > 0 && near <= far && near <= maxDistance && (hit.collider == null || near < hit.distance)) {
					hit = new RaycastHit { collider = box, point = origin + direction * near, distance = near };
				}
			}
			return hit.collider != null;
		}
	}

	public class Camera : Behaviour {
		public static Camera main => GameObject.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
		/// <summary>
		/// The screen point is added as a world offset with no projection and no turn by the
		/// camera's rotation; Unity maps pixels through the camera's projection instead.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 point) =>
			new Ray(transform.position + new Vector3(point.x, point.y, 0), transform.TransformDirection(Vector3.forward));
	}

	public static class Debug {
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}
}
