/*
 * Generates two meshes in the local XZ plane: a flat disk built as a triangle fan and a
 * ring-shaped border strip straddling its rim. SetDiskSize stores a radius and calls
 * BuildDiskWithBorder, which clamps it, derives the border radii, the disk's UV radius and a
 * section count, then fills both meshes in one pass round the circle. The meshes and materials are
 * then pushed to the filters and renderers; if either filter is missing, nothing is built.
 */
using UnityEngine;

public class DynamicDiskWithBorderMesh : MonoBehaviour_CustomBase {
	public MeshFilter diskMeshFilter;
	public MeshRenderer diskMeshRenderer;
	public Material diskMaterial;

	public MeshFilter borderMeshFilter;
	public MeshRenderer borderMeshRenderer;
	public Material borderMaterial;

	/// <summary>
	/// When true, border sizes are fractions of the clamped radius; when false they are world units
	/// and the radius is clamped to at least the inner size.
	/// </summary>
	public bool borderMeshUseRelativeSizeToDiskRadius;
	[Range(4,64)]public int minNumberOfCircleSections = 8;
	[Range(0.001f,10)]public float maxLengthOfCircleArc = 1f;

	public Vector2 diskUvCenter = Vector2.one * 0.5f;
	public float diskUvMaxRadius = 0.5f; // 1 <=> Border of the UV
	public float diskMeshMaxRadius = 5f;
	public float diskMeshRadiusUsed = 2f;

	public Vector2 borderUvCenter = Vector2.one * 0.5f;
	public float borderUvInnerRadius = 0.3f;
	public float borderUvOuterRadius = 0.5f;

	public float borderMeshInnerSize = 0.3f;
	public float borderMeshOuterSize = 0.3f;

	/// <summary>
	/// Y of the border's inner ring; the outer ring stays at 0, so with a positive value the strip
	/// slopes outwards and lies above the disk where they overlap.
	/// </summary>
	public float heightOfInnerPointsOfBorder = 0.01f;

	public void SetDiskSize( float diskTargetSize = 2f )
	{
		diskMeshRadiusUsed = diskTargetSize;
		BuildDiskWithBorder();
	}

	[ContextMenu("Build Disk With Border")]
	public void BuildDiskWithBorder() {
		if( diskMeshFilter == null ) {
			Debug.LogError( "diskMeshFilter is null" );
			return;
		}

		if( borderMeshFilter == null ) {
			Debug.LogError( "borderMeshFilter is null" );
			return;
		}

		Mesh diskMesh = null;
		diskMesh = diskMeshFilter.mesh;
		if( diskMesh == null ) {
			diskMeshFilter.mesh = new Mesh();
			diskMesh = diskMeshFilter.mesh;
		}
		// Cleared first so the new, possibly smaller vertex array is not checked against the old
		// triangle indices.
		diskMesh.Clear();

		Mesh borderMesh = null;
		borderMesh = borderMeshFilter.mesh;
		if( borderMesh == null ) {
			borderMeshFilter.mesh = new Mesh();
			borderMesh = borderMeshFilter.mesh;
		}
		borderMesh.Clear();

		float borderInnerSize = 0f;
		float borderOuterSize = 0f;
		float diskRadiusClamped = 0f;

		if( borderMeshUseRelativeSizeToDiskRadius ) {
			// Example: radius 2 with sizes 0.3 gives border widths of 0.6, so the border spans
			// radius 1.4 to 2.6.
			diskRadiusClamped = Mathf.Clamp( diskMeshRadiusUsed, 0, diskMeshMaxRadius );
			borderInnerSize = borderMeshInnerSize * diskRadiusClamped;
			borderOuterSize = borderMeshOuterSize * diskRadiusClamped;
		} else {
			borderInnerSize = borderMeshInnerSize;
			borderOuterSize = borderMeshOuterSize;
			// Keeps the inner ring radius from going negative for small radii: radius 0.1 with
			// inner size 0.3 builds a 0.3 disk whose border reaches the centre.
			diskRadiusClamped = Mathf.Clamp( diskMeshRadiusUsed, borderInnerSize, diskMeshMaxRadius );
		}

		// UVs scale with the radius rather than stretching: radius 2 of max 5 gives 0.4 × 0.5 =
		// 0.2, so a larger disk shows more texture at the same scale.
		float diskMeshUvRadius = diskUvMaxRadius * Mathf.InverseLerp( 0, diskMeshMaxRadius, diskRadiusClamped );



		// At radius 0 both meshes stay empty but are still assigned and finalised below.
		if( diskRadiusClamped > 0 ) {

			float innerRadiusUsed = diskRadiusClamped - borderInnerSize;
			float outerRadiusUsed = diskRadiusClamped + borderOuterSize;

			// Example: radius 2 and arc 1 give ceil(12.57) = 13 sections; radius 0.5 gives 4,
			// raised to the minimum 8.
			int numberOfSection = Mathf.Max( minNumberOfCircleSections, Mathf.CeilToInt( 2 * Mathf.PI * diskRadiusClamped / maxLengthOfCircleArc ) );

			Vector3[] verticesDisk = new Vector3[1 + numberOfSection]; // Triangles that form the disk
			Vector3[] verticesBorder = new Vector3[numberOfSection * 2]; // Quads that form the border
			int[] trianglesDisk = new int[numberOfSection*3];
			int[] trianglesBorder = new int[numberOfSection*3*2];
			Vector2[] uvDisk = new Vector2[1 + numberOfSection];
			Vector2[] uvBorder = new Vector2[numberOfSection * 2];

			float angleDeltaPerSection = Mathf.PI * 2f / numberOfSection;
			verticesDisk[0] = Vector3.zero;
			uvDisk[0] = diskUvCenter;

			// because triangle resolution rules, we can't do the same computation for first elements
			// We need another one to connect firstDisk element to LastDisk element
			verticesDisk[1] = new Vector3( 1 * diskRadiusClamped, 0, 0 * diskRadiusClamped );
			uvDisk[1] = diskUvCenter + new Vector2( 1 * diskMeshUvRadius, 0 * diskMeshUvRadius );
			verticesBorder[0] = new Vector3( 1 * innerRadiusUsed, heightOfInnerPointsOfBorder, 0 * innerRadiusUsed ); // Inner point
			uvBorder[0] = borderUvCenter + new Vector2( 1 * borderUvInnerRadius, 0 * borderUvInnerRadius );
			verticesBorder[1] = new Vector3( 1 * outerRadiusUsed, 0, 0 * outerRadiusUsed ); // Outer point
			uvBorder[1] = borderUvCenter + new Vector2( 1 * borderUvOuterRadius, 0 * borderUvOuterRadius );

			// Runs n - 1 times, each pass adding the vertex at angle (i + 1) × step plus the faces
			// back to the previous one; the faces wrapping to index 1 follow the loop.
			for( int i = 0; i < numberOfSection -1; i++ ) {
				Vector2 directionFromCenter = new Vector2( Mathf.Cos( angleDeltaPerSection * ( i + 1 ) ), Mathf.Sin( angleDeltaPerSection * ( i + 1 ) ) );
				// Disk vertices negate the sine on z, while the border vertices below do not. The
				// two meshes therefore run around the circle in opposite directions; the disk's v
				// follows its z, so both textures keep the same side up.
				verticesDisk[2 + i] = new Vector3( directionFromCenter.x * diskRadiusClamped, 0, -directionFromCenter.y * diskRadiusClamped );
				uvDisk[2 + i] = diskUvCenter + new Vector2( directionFromCenter.x * diskMeshUvRadius, -directionFromCenter.y * diskMeshUvRadius );
				trianglesDisk[3*i] = 0;
				trianglesDisk[3*i+1] = 1 + i;
				trianglesDisk[3*i+2] = 1 + i + 1;

				// Border pairs sit inner at even, outer at odd indices: pair k is 2k and 2k + 1.
				verticesBorder[2 + 2*i] = new Vector3( directionFromCenter.x * innerRadiusUsed, heightOfInnerPointsOfBorder, directionFromCenter.y * innerRadiusUsed );
				uvBorder[2 + 2*i] = borderUvCenter + new Vector2( directionFromCenter.x * borderUvInnerRadius, directionFromCenter.y * borderUvInnerRadius );
				verticesBorder[2 + 2*i+1] = new Vector3( directionFromCenter.x * outerRadiusUsed, 0, directionFromCenter.y * outerRadiusUsed );
				uvBorder[2 + 2*i+1] = borderUvCenter + new Vector2( directionFromCenter.x * borderUvOuterRadius, directionFromCenter.y * borderUvOuterRadius );
				// Two triangles join the previous pair (2i, 2i + 1) to this pair (2i + 2, 2i + 3);
				// i = 0 gives (0, 2, 1) and (2, 3, 1).
				trianglesBorder[6*i] = 2 + 2*i - 2;
				trianglesBorder[6*i+1] = 2 + 2*i;
				trianglesBorder[6*i+2] = 2 + 2*i - 1;
				trianglesBorder[6*i+3] = 2 + 2*i;
				trianglesBorder[6*i+4] = 2 + 2*i + 1;
				trianglesBorder[6*i+5] = 2 + 2*i - 1;
			}

			// Triangle disk connection the closing of the circle section
			int i2 = numberOfSection - 1;
			// Closing faces wrap back to the first rim vertex and pair: with 8 sections the disk
			// gets (0, 8, 1), the border (14, 0, 15) and (0, 1, 15).
			trianglesDisk[3*i2] = 0;
			trianglesDisk[3*i2+1] = 1 + i2;
			trianglesDisk[3*i2+2] = 1;

			trianglesBorder[6*i2] = 2 * i2;
			trianglesBorder[6*i2+1] = 0;
			trianglesBorder[6*i2+2] = 2 * i2 + 1;
			trianglesBorder[6*i2+3] = 0;
			trianglesBorder[6*i2+4] = 1;
			trianglesBorder[6*i2+5] = 2 * i2 + 1;

			diskMesh.vertices = verticesDisk;
			diskMesh.uv = uvDisk;
			diskMesh.triangles = trianglesDisk;

			borderMesh.vertices = verticesBorder;
			borderMesh.uv = uvBorder;
			borderMesh.triangles = trianglesBorder;
		}

		// Update mesh filter component if needed
		if( diskMeshFilter != null && diskMeshFilter.sharedMesh != diskMesh ) {
			diskMeshFilter.sharedMesh = diskMesh;
		}

		// Update border mesh filter component if needed
		if( borderMeshFilter != null && borderMeshFilter.sharedMesh != borderMesh ) {
			borderMeshFilter.sharedMesh = borderMesh;
		}

		// update materials
		if( diskMeshRenderer != null ) {
			// Reapplied on each build, so a changed diskMaterial or borderMaterial shows up at the
			// next rebuild.
			diskMeshRenderer.sharedMaterial = diskMaterial;
		}
		if( borderMeshRenderer != null ) {
			borderMeshRenderer.sharedMaterial = borderMaterial;
		}

		// Finalize mesh
		diskMesh.RecalculateNormals();
		diskMesh.RecalculateBounds();
		diskMesh.Optimize();
		borderMesh.RecalculateNormals();
		borderMesh.RecalculateBounds();
		borderMesh.Optimize();
	}

}
