// Stand-in for the Unity engine's meshes, renderers, colliders, materials and cameras: the data
// and the projection maths, with no drawing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Vector3[] normals = new Vector3[0];
		public Bounds bounds;

		public int vertexCount { get { return vertices.Length; } }

		public void Clear()
		{
			vertices = new Vector3[0];
			uv = new Vector2[0];
			triangles = new int[0];
			normals = new Vector3[0];
			bounds = new Bounds();
		}

		/// <summary>Each vertex takes the normalized sum of the normals of the triangles using it.</summary>
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				Vector3 a = vertices[triangles[i]], b = vertices[triangles[i + 1]], c = vertices[triangles[i + 2]];
				Vector3 n = Vector3.Cross(b - a, c - a).normalized;
				sums[triangles[i]] += n;
				sums[triangles[i + 1]] += n;
				sums[triangles[i + 2]] += n;
			}
			normals = new Vector3[vertices.Length];
			for (int i = 0; i < sums.Length; i++) normals[i] = sums[i].normalized;
		}

		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 min = vertices[0], max = vertices[0];
			foreach (Vector3 v in vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
			bounds = new Bounds((min + max) * 0.5f, max - min);
		}

		/// <summary>Reordering for the GPU changes nothing that a script reads.</summary>
		public void Optimize() { }

		internal Mesh Copy()
		{
			Mesh m = new Mesh();
			m.name = name + " Instance";
			m.vertices = (Vector3[])vertices.Clone();
			m.uv = (Vector2[])uv.Clone();
			m.triangles = (int[])triangles.Clone();
			m.normals = (Vector3[])normals.Clone();
			m.bounds = bounds;
			return m;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh ownMesh;

		/// <summary>The filter's own copy of its shared mesh, made on first use.</summary>
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) return null;
				if (!ReferenceEquals(ownMesh, sharedMesh)) { ownMesh = sharedMesh.Copy(); sharedMesh = ownMesh; }
				return ownMesh;
			}
			set { ownMesh = value; sharedMesh = value; }
		}
	}

	public class Material : Object
	{
		public Material() { }
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
	}
	public class MeshRenderer : Renderer { }

	public class Collider : Behaviour { }
	public class BoxCollider : Collider { }
	public class MeshCollider : Collider { public Mesh sharedMesh; }

	/// <summary>A camera looks down its local +z; screen points are in pixels with z the depth in world units.</summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public Rect rect = new Rect(0, 0, 1, 1);

		/// <summary>
		/// Unity's Camera.main has no setter and returns the first enabled camera tagged
		/// MainCamera; this stub can be set, reads no tags, and otherwise takes the first active
		/// and enabled camera found depth-first under the host's root objects.
		/// </summary>
		static Camera mainCamera;
		/// <summary>The camera the host named, else the first enabled camera.</summary>
		public static Camera main
		{
			get
			{
				if (mainCamera != null) return mainCamera;
				foreach (GameObject root in Host.rootObjects)
				{
					Camera c = FirstIn(root.transform);
					if (c != null) return c;
				}
				return null;
			}
			set { mainCamera = value; }
		}
		static Camera FirstIn(Transform t)
		{
			Camera c = t.GetComponent<Camera>();
			if (c != null && c.isActiveAndEnabled) return c;
			foreach (Transform child in t.children) { c = FirstIn(child); if (c != null) return c; }
			return null;
		}

		float pixelWidth { get { return rect.width * Screen.width; } }
		float pixelHeight { get { return rect.height * Screen.height; } }
		float halfHeightAt(float depth) { return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad * 0.5f); }

		public Vector3 WorldToScreenPoint(Vector3 world)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (world - transform.position);
			float halfH = halfHeightAt(local.z), halfW = halfH * pixelWidth / pixelHeight;
			return new Vector3(
				rect.x * Screen.width + (local.x / halfW + 1f) * 0.5f * pixelWidth,
				rect.y * Screen.height + (local.y / halfH + 1f) * 0.5f * pixelHeight,
				local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 screen)
		{
			float halfH = halfHeightAt(screen.z), halfW = halfH * pixelWidth / pixelHeight;
			Vector3 local = new Vector3(
				((screen.x - rect.x * Screen.width) / pixelWidth * 2f - 1f) * halfW,
				((screen.y - rect.y * Screen.height) / pixelHeight * 2f - 1f) * halfH,
				screen.z);
			return transform.position + transform.rotation * local;
		}
	}
}
