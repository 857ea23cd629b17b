using UnityEngine;

/// <summary>
/// Receives NGUI's OnDrop message on its object and passes the dropped object on.
/// </summary>
public class NGuiMessageDelegate : MonoBehaviour_CustomBase {
	public delegate void OnDropDelegate(GameObject drag);
	public OnDropDelegate onDropDelegate;

	protected void OnDrop(GameObject drag) {
		if (onDropDelegate != null) {
			onDropDelegate(drag);
		}
	}
}
