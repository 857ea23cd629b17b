/*
 * Stacks instantiated case objects on a grid cell, one above another, tracking them in a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class HexagonalCell : MonoBehaviour_CustomBase {
	public Vector2 coords;

	public GameObject casePrefab;
	public float caseHeight = 1f;
	protected List<GameObject> cases = new List<GameObject>();

	public void AddCase( GameObject prefab = null ) {
		if( prefab == null ) {
			prefab = casePrefab;
		}
		if( prefab != null ) {
			GameObject newCase = GameObject.Instantiate( prefab ) as GameObject;
			Transform newTransform = newCase.transform;
			newTransform.parent = _transform;
			// Each case sits one height above the last: the first at 0.5 × caseHeight, the second
			// at 1.5 ×.
			newTransform.localPosition = Vector3.zero + Vector3.up * caseHeight * ( .5f + cases.Count );
			newTransform.localEulerAngles = Vector3.zero;
			newTransform.localScale = Vector3.one;
			cases.Add( newCase );
		}
	}
}
