/*
 * Rebuilds the sibling DynamicDiskWithBorderMesh every frame, in edit mode too, so radius edits
 * show without entering play mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class DynamicDiskWithBorderMesh_RunInEditor : MonoBehaviour_CustomBase {

	protected DynamicDiskWithBorderMesh component;

	public void Start() {
		component = GetComponent<DynamicDiskWithBorderMesh>();
	}
	
	public void Update() {
		if( component != null ) {
			component.SetDiskSize( component.diskMeshRadiusUsed );
		}
	}
}
