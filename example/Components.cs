// The reusable components' example (--components): one scene with each component on its own
// GameObject, its fields set as a designer would, input given through the engine stand-in's
// touches; prints one line per component with what it computed, then ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Run is the only entry point; the other members format numbers or turn lists of positions into
/// touch frames for it.
/// </summary>
public static class Components
{
	/// <summary>
	/// Four decimals at most, with the invariant culture so the printed lines do not change with
	/// the machine's locale: 0.5 gives "0.5", 1.23456 gives "1.2346" and 3 gives "3".
	/// </summary>
	static string F(float value) { return value.ToString("0.####", CultureInfo.InvariantCulture); }
	static string V(Vector3 v) { return "(" + F(v.x) + ", " + F(v.y) + ", " + F(v.z) + ")"; }

	/// <summary>
	/// The delta is the position minus the previous one. For a Began touch the caller passes the
	/// same point twice, so the delta is zero.
	/// </summary>
	static Touch Finger(int id, Vector2 position, Vector2 from, TouchPhase phase) { return new Touch { fingerId = id, position = position, deltaPosition = position - from, phase = phase }; }

	/// <summary>Each touch position in turn, one frame each (the first as Began), then lifted.</summary>
	static void Drag(params Vector2[][] steps)
	{
		// Each outer entry is one frame. Finger ids are the indexes in the inner array, so a step
		// must not hold more positions than the step before it, or the previous position cannot be
		// read.
		for (int s = 0; s < steps.Length; s++)
		{
			Touch[] touches = new Touch[steps[s].Length];
			// For the pinch below, frame one puts fingers 0 and 1 at x 412 and 612 with zero
			// delta. Frame two moves them to 312 and 712, deltas (-100, 0) and (100, 0).
			for (int f = 0; f < touches.Length; f++) touches[f] = Finger(f, steps[s][f], s == 0 ? steps[s][f] : steps[s - 1][f], s == 0 ? TouchPhase.Began : TouchPhase.Moved);
			Input.SetTouches(touches);
			Host.Frame();
		}
		// One more frame with no touches given, so components can react to the fingers being
		// lifted.
		Input.SetTouches();
		Host.Frame();
	}

	/// <summary>
	/// Each triangle takes three indices, so the index count divided by 3 is the triangle count.
	/// Bounds centre x plus half the width is the largest x the disk mesh reaches, which is read as
	/// its rim radius.
	/// </summary>
	static string Disk(DynamicDiskWithBorderMesh disk)
	{
		Mesh diskMesh = disk.diskMeshFilter.sharedMesh, border = disk.borderMeshFilter.sharedMesh;
		return "disk " + diskMesh.vertexCount + " vertices / " + diskMesh.triangles.Length / 3 + " triangles, border " + border.vertexCount + " vertices / " + border.triangles.Length / 3 + " triangles, rim radius " + F(diskMesh.bounds.center.x + diskMesh.bounds.size.x / 2);
	}

	public static void Run()
	{
		// Reset first so nothing from an earlier scene runs in the frames below.
		Host.Reset();
		// The circular slider later projects its centre through this camera with
		// WorldToScreenPoint.
		Camera camera = Scenes.Add<Camera>("camera", null);
		camera.transform.position = new Vector3(0, 0, -10);

		DynamicDiskWithBorderMesh disk = Scenes.Add<DynamicDiskWithBorderMesh>("disk", null);
		disk.diskMeshFilter = Scenes.Add<MeshFilter>("diskMesh", disk.transform);
		disk.borderMeshFilter = Scenes.Add<MeshFilter>("borderMesh", disk.transform);
		// Per the printed line, this companion is what rebuilds the meshes after
		// diskMeshRadiusUsed changes at the second frame.
		disk.gameObject.AddComponent<DynamicDiskWithBorderMesh_RunInEditor>();

		HexagonalGrid grid = Scenes.Add<HexagonalGrid>("hexGrid", null);
		// 4 columns by 3 lines; the print counts the grid's children as its cells.
		grid.numberOfColumns = 4;
		grid.numberOfLines = 3;

		CircularSliderInput circular = Scenes.Add<CircularSliderInput>("circularSlider", null);
		circular.cameraUsedForInputs = camera;
		// A fresh root node, so the centre sits at the world origin.
		circular.centerOfInputCircle = Scenes.Node("circleCenter", null).transform;
		HorizontalSliderInput horizontal = Scenes.Add<HorizontalSliderInput>("horizontalSlider", null);
		horizontal.borderSizeFromBottom = 0.2f;

		PinchInput pinch = Scenes.Add<PinchInput>("pinch", null);
		// Both sliders are listed here, and the pinch handler added later checks that both are
		// disabled while two fingers are down.
		pinch.componentsToDisableOnDoubleTouch = new List<MonoBehaviour> { circular, horizontal };
		// The callbacks append in the order they fire, so the printed list shows start, each
		// update's delta, then stop.
		List<string> pinchEvents = new List<string>();
		pinch.onPinchStart += () => pinchEvents.Add("start");
		pinch.onPinchUpdate += delta => pinchEvents.Add("update " + F(delta));
		pinch.onPinchStop += () => pinchEvents.Add("stop");

		// The viewport camera's rect is derived from this source camera and the two corner nodes
		// at (-2.5, 2.5) and (2.5, -2.5).
		Camera source = Scenes.Add<Camera>("viewportSource", null);
		source.orthographic = true;
		source.transform.position = new Vector3(0, 0, -10);
		GameObject viewportCamera = Scenes.Node("viewportCamera", null);
		viewportCamera.AddComponent<Camera>().orthographic = true;
		UIViewport viewport = viewportCamera.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = Scenes.Node("topLeft", null).transform;
		viewport.topLeft.position = new Vector3(-2.5f, 2.5f, 0);
		viewport.bottomRight = Scenes.Node("bottomRight", null).transform;
		viewport.bottomRight.position = new Vector3(2.5f, -2.5f, 0);

		AnimationEventsHelper helper = Scenes.Add<AnimationEventsHelper>("animationEvents", null);
		// The same events are read from a 1 s, 30 fps clip and later rebuilt onto a 60 fps clip of
		// the same length, by time and by frame.
		helper.originalAnimationClip = new AnimationClip("swing30", 1f) { frameRate = 30 };
		helper.originalAnimationClip.AddEvent(new AnimationEvent { time = 0.5f, functionName = "Hit" });
		helper.originalAnimationClip.AddEvent(new AnimationEvent { time = 0.9f, functionName = "Land" });
		helper.animationClip = new AnimationClip("swing60", 1f) { frameRate = 60 };

		// The first frame builds both meshes at the default radius. They are captured before the
		// radius is changed, so the two summaries can be compared.
		Host.Frame();
		string diskBefore = Disk(disk);
		disk.diskMeshRadiusUsed = 3f;
		Host.Frame();
		Console.WriteLine("DynamicDiskWithBorderMesh: " + diskBefore + "; radius set to 3, rebuilt by _RunInEditor: " + Disk(disk));

		// The seventh child of the 12 cells; its coordinates and position are printed as the grid
		// computed them.
		HexagonalCell cell = grid.transform.GetChild(6).GetComponent<HexagonalCell>();
		// The case template is made inactive before the two AddCase calls stack copies on the
		// cell.
		cell.casePrefab = Scenes.Node("case", null, false);
		cell.AddCase();
		cell.AddCase();
		Console.WriteLine("HexagonalGrid: " + grid.transform.childCount + " cells; cell " + cell.name + " coords (" + cell.coords.x + ", " + cell.coords.y + ") at " + V(cell.transform.localPosition)
			+ "; cases stacked on it at heights " + string.Join(", ", cell.transform.Cast<Transform>().Select(t => F(t.localPosition.y))));

		bool disabledDuringPinch = false;
		// Added after the first handlers, so it runs on each update and keeps the value seen at
		// the last one.
		pinch.onPinchUpdate += delta => disabledDuringPinch = !circular.enabled && !horizontal.enabled;
		// The fingers start 200 apart, spread to 400, then close to 100, so both widening and
		// narrowing deltas are reported.
		Drag(new[] { new Vector2(412, 384), new Vector2(612, 384) }, new[] { new Vector2(312, 384), new Vector2(712, 384) }, new[] { new Vector2(462, 384), new Vector2(562, 384) });
		Console.WriteLine("PinchInput: " + string.Join(", ", pinchEvents) + "; sliders disabled during the pinch: " + disabledDuringPinch + ", enabled after: " + (circular.enabled && horizontal.enabled));

		Vector3 center = circular.centerOfInputCircle.position;
		// Points one unit right, above and left of the centre, projected to the screen, sweep half
		// a turn around it.
		Drag(new Vector2[] { camera.WorldToScreenPoint(center + Vector3.right) }, new Vector2[] { camera.WorldToScreenPoint(center + Vector3.up) }, new Vector2[] { camera.WorldToScreenPoint(center - Vector3.right) });
		// One finger moves from x 100 to 400 while y stays between 40 and 60, which the print
		// calls the bottom band.
		Drag(new[] { new Vector2(100, 50) }, new[] { new Vector2(250, 60) }, new[] { new Vector2(400, 40) });
		Console.WriteLine("CircularSliderInput / HorizontalSliderInput: circular " + F(circular.sliderValue) + " after a half turn around its centre, horizontal " + F(horizontal.sliderValue) + " after a drag along the bottom band");

		Rect rect = viewportCamera.GetComponent<Camera>().rect;
		Console.WriteLine("UIViewport: rect (" + F(rect.x) + ", " + F(rect.y) + ", " + F(rect.width) + ", " + F(rect.height) + "), orthographic size " + F(viewportCamera.GetComponent<Camera>().orthographicSize));

		int calls = 0;
		// Kept in a variable so the same delegate instance is given to RemoveDelegate.
		OnGuiTrigger.OnGuiMethod onGui = () => calls++;
		OnGuiTrigger.AddDelegate(onGui);
		Host.Run(0.15f);
		// Saved before removal; the difference after the second run shows whether removal stopped
		// the calls.
		int registeredCalls = calls;
		OnGuiTrigger.RemoveDelegate(onGui);
		Host.Run(0.15f);
		Console.WriteLine("OnGuiTrigger: " + registeredCalls + " calls over 3 frames while registered, " + (calls - registeredCalls) + " over 3 frames after removal");

		// The helper data is built from the original clip's events. Each entry is then turned back
		// into an event by its time and by its frame on the 60 fps clip.
		helper.animationEventsData = helper.originalAnimationClip.events.Select(e => new AnimationEventsHelper.AnimationEventData(e, helper.originalAnimationClip)).ToArray();
		Console.WriteLine("AnimationEventsHelper: kept " + string.Join(", ", helper.animationEventsData.Select(d => d.functionName + " " + F(d.time) + " s frame " + d.frame))
			+ " at " + helper.originalAnimationClip.frameRate + " fps; rebuilt by time " + string.Join(", ", helper.animationEventsData.Select(d => d.CreateAnimationEventBasedOnTime()).Select(e => e.functionName + " " + F(e.time)))
			+ "; by frame on " + helper.animationClip.name + " at " + helper.animationClip.frameRate + " fps " + string.Join(", ", helper.animationEventsData.Select(d => d.CreateAnimationEventBasedOnFrame(helper.animationClip)).Select(e => e.functionName + " " + F(e.time))));
	}
}
