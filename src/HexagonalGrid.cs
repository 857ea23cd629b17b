/*
 * On Start, builds one seven-vertex hexagon mesh and creates a child object per grid position that
 * shares it for rendering and collision, each carrying a HexagonalCell with its column and line.
 * Rows run along -Z and columns along +X, with odd rows shifted half a cell to interleave.
 */
using UnityEngine;

public class HexagonalGrid : MonoBehaviour_CustomBase {
	public Mesh hexMesh;
	public Material hexCellMaterial;
	public float hexagonalHeight = .5f;
	public int numberOfColumns = 10;
	public int numberOfLines = 10;
	public Vector3 gridOriginOffset = Vector3.zero;

	public void Start() {
		DrawGrid();
	}

	[ContextMenu("DestroyChildren")]
	protected void DestroyChildren() {
		// Walks children from last to first; every child, not only grid cells, is destroyed.
		for( int i = _transform.childCount - 1; i >= 0; i-- ) {
			Destroy( _transform.GetChild(i).gameObject );
		}
	}

	[ContextMenu("DrawGrid")]
	protected void DrawGrid() {
		// Create static values
		Vector3 originOffset = gridOriginOffset;
		Vector3 vectRight = Vector3.right;
		Vector3 vectDepth = -Vector3.forward;

		float heightHex = hexagonalHeight;
		// A width of √3/2 × height gives a regular hexagon with its points along the depth axis:
		// height 0.5 gives width ≈ 0.433.
		float widthHex = Mathf.Sqrt(3) * .5f * heightHex;

		// An assigned hexMesh is overwritten in place; without one, a new mesh is created and kept
		// in the field.
		if( hexMesh == null ) {
			hexMesh = new Mesh();
		}

		// Corners are indices 1 to 6 in order round the centre, so each triangle fans from 0 to
		// two consecutive corners and the sixth wraps 6 back to 1.
		Vector3[] vertices = new Vector3[7];
		int[] triangles = new int[18];
		Vector2[] uvs = new Vector2[7];

		// center vertice
		vertices[0] = Vector3.zero;
		// Right vertice
		vertices[1] = vectRight * (widthHex * 0) + vectDepth * (-heightHex * .5f);
		// bottom right
		vertices[2] = vectRight * (widthHex * .5f) + vectDepth * (-heightHex * .25f);
		// bottom left
		vertices[3] = vectRight * (widthHex * .5f) + vectDepth * ( heightHex * .25f);
		// left
		vertices[4] = vectRight * (widthHex * 0) + vectDepth * ( heightHex * .5f);
		// top left
		vertices[5] = vectRight * (-widthHex * .5f) + vectDepth * ( heightHex * .25f);
		// top right
		vertices[6] = vectRight * (-widthHex * .5f) + vectDepth * (-heightHex * .25f);

		// First triangle
		triangles[0] = 0;
		triangles[1] = 1;
		triangles[2] = 2;
		// Second triangle
		triangles[3] = 0;
		triangles[4] = 2;
		triangles[5] = 3;
		// Third triangle
		triangles[6] = 0;
		triangles[7] = 3;
		triangles[8] = 4;
		// Fourth triangle
		triangles[9] = 0;
		triangles[10] = 4;
		triangles[11] = 5;
		// Fifth triangle
		triangles[12] = 0;
		triangles[13] = 5;
		triangles[14] = 6;
		// Sixth triangle
		triangles[15] = 0;
		triangles[16] = 6;
		triangles[17] = 1;

		// Fill UVs
		uvs[0] = Vector2.one * .5f;
		// Every corner shares UV (1, 1) and the centre (0.5, 0.5), so the texture is sampled only
		// along that line rather than mapped across the hex.
		uvs[1] = Vector2.one;
		uvs[2] = Vector2.one;
		uvs[3] = Vector2.one;
		uvs[4] = Vector2.one;
		uvs[5] = Vector2.one;
		uvs[6] = Vector2.one;

		hexMesh.vertices = vertices;
		hexMesh.uv = uvs;
		hexMesh.triangles = triangles;

		hexMesh.RecalculateNormals();
		hexMesh.RecalculateBounds();
		hexMesh.Optimize();

		// Add cells but in sequence
		for( int i = 0; i < numberOfLines; i++ ) {
			for( int j = 0; j < numberOfColumns; j++ ) {
				Vector3 offsetPosition = originOffset + vectRight * (( j * widthHex ) + ( i % 2 == 0 ? 0 : widthHex * .5f )) + vectDepth * ( i * heightHex * .75f );
				// Create case GameObject for a new hexagon
				GameObject newCase = new GameObject( i.ToString("00") + "," + j.ToString("00") );
				Transform newCaseTransform = newCase.transform;

				// Add collider
				MeshCollider newCol = newCase.AddComponent<MeshCollider>();
				newCol.sharedMesh = hexMesh;

				// Add mesh filter
				MeshFilter newFilter = newCase.AddComponent<MeshFilter>();
				newFilter.sharedMesh = hexMesh;

				// Add mesh renderer
				MeshRenderer newRenderer = newCase.AddComponent<MeshRenderer>();
				newRenderer.sharedMaterial = hexCellMaterial;

				// Add hexagonal script and set position
				HexagonalCell newHexCell = newCase.AddComponent<HexagonalCell>();
				newHexCell.coords = new Vector2(j, i);

				newCaseTransform.parent = _transform;
				newCaseTransform.localPosition = offsetPosition;
				newCaseTransform.localEulerAngles = Vector3.zero;
				newCaseTransform.localScale = Vector3.one;
			}
		}
	}
}
