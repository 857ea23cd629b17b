using UnityEngine;

/// <summary>
/// The slot machine's paytable, shown on the title screen.
/// </summary>
public class SlotMachine : MonoBehaviour_CustomBase {
	public float gainFor3Of4 = 10f;
	public float gainFor4Of4 = 100f;
}
