// STAND-IN for the Unity engine, which can't run here: Transform with its hierarchy, and the vector
// maths LookAt needs. Positions and rotations are kept as world values.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		/// <summary>
		/// Position and rotation are plain world fields here, so moving or turning a parent leaves
		/// its children where they are, unlike Unity, which carries children along.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = new Quaternion (0f, 0f, 0f, 1f);
		readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get; private set; }

		public Transform root { get { return parent == null ? this : parent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children[index];
		}

		public void SetParent (Transform newParent)
		{
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
		}

		// Turns the forward axis toward worldPosition, with the up axis toward worldUp.
		public void LookAt (Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 z = (worldPosition - position).normalized;
			Vector3 x = Vector3.Cross (worldUp, z).normalized;
			Vector3 y = Vector3.Cross (z, x);
			float trace = x.x + y.y + z.z;
			if (trace > 0f) {
				float s = MathF.Sqrt (trace + 1f) * 2f;
				rotation = new Quaternion ((y.z - z.y) / s, (z.x - x.z) / s, (x.y - y.x) / s, s / 4f);
			} else if (x.x > y.y && x.x > z.z) {
				float s = MathF.Sqrt (1f + x.x - y.y - z.z) * 2f;
				rotation = new Quaternion (s / 4f, (y.x + x.y) / s, (z.x + x.z) / s, (y.z - z.y) / s);
			} else if (y.y > z.z) {
				float s = MathF.Sqrt (1f + y.y - x.x - z.z) * 2f;
				rotation = new Quaternion ((y.x + x.y) / s, s / 4f, (z.y + y.z) / s, (z.x - x.z) / s);
			} else {
				float s = MathF.Sqrt (1f + z.z - x.x - y.y) * 2f;
				rotation = new Quaternion ((z.x + x.z) / s, (z.y + y.z) / s, s / 4f, (x.y - y.x) / s);
			}
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward { get { return new Vector3 (0f, 0f, 1f); } }

		public static Vector3 up { get { return new Vector3 (0f, 1f, 0f); } }

		/// <summary>
		/// A zero vector gives NaN components here, unlike Unity, which returns the zero vector
		/// when the length is near zero.
		/// </summary>
		public Vector3 normalized { get { return this * (1f / MathF.Sqrt (x * x + y * y + z * z)); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }

		public static Vector3 Cross (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public override string ToString ()
		{
			return FormattableString.Invariant ($"({x:0.00}, {y:0.00}, {z:0.00})");
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		// Rotates the vector.
		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3 (q.x, q.y, q.z);
			Vector3 t = Vector3.Cross (u, v) * 2f;
			return v + t * q.w + Vector3.Cross (u, t);
		}
	}
}
