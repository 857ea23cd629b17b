/*
 * Tests that build scene objects in code, drive them through Host.Frame with touches and screen
 * sizes set by hand, and check the meshes, layouts, slider values, events and component states
 * they produce. Each test starts from a host reset in the constructor and is reset again in
 * Dispose, because Host, Screen, Input and Camera.main are static and would otherwise carry one
 * test's objects and settings into the next. Screen sizes feed every screen-space expectation, so
 * a test that changes them relies on Dispose to put back 1024 by 768.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests : System.IDisposable
{
	public ComponentTests()
	{
		Host.Reset();
		Host.echoReports = false;
		// Exceptions thrown inside scripts during a frame surface here, so a failing component
		// fails the test instead of only being reported.
		Host.throwExceptions = true;
		Screen.width = 1024;
		Screen.height = 768;
	}

	public void Dispose()
	{
		Host.Reset();
		// Camera.main keeps a static camera of its own, so it is cleared here; the next test then
		// falls back to searching its own roots.
		Camera.main = null;
		Screen.width = 1024;
		Screen.height = 768;
	}

	/// <summary>
	/// A still finger (zero delta) is reported as Began and a moving one as Moved, matching the
	/// first and later frames of a gesture.
	/// </summary>
	static Touch At(int finger, Vector2 position, Vector2 delta) { return new Touch { fingerId = finger, position = position, deltaPosition = delta, phase = delta == Vector2.zero ? TouchPhase.Began : TouchPhase.Moved }; }

	[Fact]
	public void Disk_and_border_meshes_are_sized_by_the_radius_and_rebuilt_each_frame()
	{
		GameObject go = new GameObject("disk");
		DynamicDiskWithBorderMesh disk = go.AddComponent<DynamicDiskWithBorderMesh>();
		disk.diskMeshFilter = Scenes.Add<MeshFilter>("diskMesh", go.transform);
		disk.borderMeshFilter = Scenes.Add<MeshFilter>("borderMesh", go.transform);
		go.AddComponent<DynamicDiskWithBorderMesh_RunInEditor>();
		Host.Frame();
		Mesh diskMesh = disk.diskMeshFilter.sharedMesh, border = disk.borderMeshFilter.sharedMesh;
		Assert.Equal(14, diskMesh.vertexCount);
		Assert.Equal(39, diskMesh.triangles.Length);
		Assert.Equal(26, border.vertexCount);
		Assert.Equal(78, border.triangles.Length);
		Assert.Equal(new Vector2(0.7f, 0.5f), diskMesh.uv[1]);
		Assert.Equal(Vector3.up, diskMesh.normals[0]);

		disk.diskMeshRadiusUsed = 3f;
		Host.Frame();
		Assert.Equal(20, disk.diskMeshFilter.sharedMesh.vertexCount);

		// With the border sized relative to the disk, a zero radius must leave both meshes with no
		// vertices, not only the disk mesh.
		disk.borderMeshUseRelativeSizeToDiskRadius = true;
		disk.diskMeshRadiusUsed = 0f;
		Host.Frame();
		Assert.Equal(0, disk.diskMeshFilter.sharedMesh.vertexCount);
		Assert.Equal(0, disk.borderMeshFilter.sharedMesh.vertexCount);
	}

	[Fact]
	public void The_hex_grid_lays_out_offset_rows_of_cells_that_stack_cases()
	{
		HexagonalGrid grid = new GameObject("grid").AddComponent<HexagonalGrid>();
		Host.Frame();
		Assert.Equal(100, grid.transform.childCount);
		Transform cell = grid.transform.Cast<Transform>().Single(t => t.name == "01,00");
		Assert.Equal(new Vector3(0.2165f, 0f, -0.375f), new Vector3((float)System.Math.Round(cell.localPosition.x, 4), cell.localPosition.y, cell.localPosition.z));
		Assert.Equal(new Vector2(0, 1), cell.GetComponent<HexagonalCell>().coords);
		Assert.Same(grid.hexMesh, cell.GetComponent<MeshFilter>().sharedMesh);
		Assert.Same(grid.hexMesh, cell.GetComponent<MeshCollider>().sharedMesh);
		Assert.NotNull(cell.GetComponent<MeshRenderer>());
		Assert.Equal(7, grid.hexMesh.vertexCount);

		HexagonalCell hex = cell.GetComponent<HexagonalCell>();
		hex.casePrefab = new GameObject("case");
		hex.AddCase();
		hex.AddCase();
		Assert.Equal(new[] { 0.5f, 1.5f }, cell.Cast<Transform>().Select(t => t.localPosition.y));

		// On a scaled board the cells keep the board's scale, so neighbours still touch.
		HexagonalGrid scaled = new GameObject("scaledGrid").AddComponent<HexagonalGrid>();
		scaled.transform.localScale = Vector3.one * 2f;
		Host.Frame();
		Assert.All(scaled.transform.Cast<Transform>(), t => Assert.Equal(Vector3.one, t.localScale));
	}

	[Fact]
	public void A_pinch_reports_start_the_change_from_its_start_then_stop_and_disables_the_listed_components()
	{
		Screen.width = 1000;
		Screen.height = 1200;
		PinchInput pinch = new GameObject("pinch").AddComponent<PinchInput>();
		HorizontalSliderInput other = new GameObject("slider").AddComponent<HorizontalSliderInput>();
		pinch.componentsToDisableOnDoubleTouch = new List<MonoBehaviour> { other };
		List<string> events = new List<string>();
		pinch.onPinchStart += () => events.Add("start");
		pinch.onPinchUpdate += delta => events.Add("update " + delta.ToString("0.0#", System.Globalization.CultureInfo.InvariantCulture));
		pinch.onPinchStop += () => events.Add("stop");

		// The two fingers start 100 pixels apart and then spread to 300 apart; the first frame
		// fires start and a zero update, and the second frame fires the change measured from the
		// start.
		Input.SetTouches(At(0, new Vector2(400, 600), Vector2.zero), At(1, new Vector2(500, 600), Vector2.zero));
		Host.Frame();
		Assert.False(other.enabled);
		Input.SetTouches(At(0, new Vector2(300, 600), new Vector2(-100, 0)), At(1, new Vector2(600, 600), new Vector2(100, 0)));
		Host.Frame();
		// Lifting every finger has to stop the pinch and re-enable the components it switched off.
		Input.SetTouches();
		Host.Frame();
		Assert.Equal(new[] { "start", "update 0.0", "update 0.2", "stop" }, events);
		Assert.True(other.enabled);
	}

	[Fact]
	public void Sliders_turn_drags_around_a_point_or_along_the_bottom_into_values()
	{
		Camera cam = new GameObject("camera").AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		CircularSliderInput circular = new GameObject("circular").AddComponent<CircularSliderInput>();
		Vector2 right = cam.WorldToScreenPoint(Vector3.right), up = cam.WorldToScreenPoint(Vector3.up);
		Input.SetTouches(At(0, right, Vector2.zero));
		Host.Frame();
		Input.SetTouches(At(0, up, up - right));
		Host.Frame();
		// With a 60 degree field of view and the camera 10 units away, the visible half-height is
		// 10·tan 30° = 10·√3/3 ≈ 5.774 units, which covers half the 768-pixel screen: 384 / 5.774
		// ≈ 66.5 pixels per world unit at the origin's depth.
		float pixelsPerUnit = 384f / (10f * Mathf.Sqrt(3f) / 3f);
		Assert.Equal(Mathf.PI / 2f * pixelsPerUnit * 2f, circular.sliderValue, 2);
		circular.circularInputType = CircularSliderInput.CircularInputType.BETWEEN_INNER_AND_OUTER_RADIUSES;
		// This drag goes from up towards right, the reverse of the first one, so the expected
		// value has the opposite sign.
		Assert.Equal(-Mathf.PI / 2f * pixelsPerUnit * 1.5f, circular.GetDeltaSliderValueForInputs(right, right - up), 2);
		// A centre deeper than the origin, seen in perspective, is measured at its own depth.
		circular.centerOfInputCircle = new GameObject("centre").transform;
		circular.centerOfInputCircle.position = new Vector3(0, 0, 5);
		Vector2 farRight = cam.WorldToScreenPoint(new Vector3(1, 0, 5)), farUp = cam.WorldToScreenPoint(new Vector3(0, 1, 5));
		// The centre sits 15 units from the camera instead of 10, so one world unit there spans
		// only 10/15 as many pixels, and the expected value shrinks by the same ratio.
		Assert.Equal(Mathf.PI / 2f * pixelsPerUnit * 10f / 15f * 1.5f, circular.GetDeltaSliderValueForInputs(farUp, farUp - farRight), 2);
		circular.centerOfInputCircle = null;
		// A point half a unit from the centre falls outside the input zone, while one at one and a
		// half units falls inside it.
		Assert.False(circular.IsInInputZone(cam.WorldToScreenPoint(new Vector3(0.5f, 0, 0))));
		Assert.True(circular.IsInInputZone(cam.WorldToScreenPoint(new Vector3(1.5f, 0, 0))));
		Assert.Equal(90f, circular.GetInputAngleForPositiveDelta(right), 3);
		Input.SetTouches();
		Host.Frame();

		HorizontalSliderInput horizontal = new GameObject("horizontal").AddComponent<HorizontalSliderInput>();
		horizontal.borderSizeFromBottom = 0.2f;
		Assert.Equal(30f, horizontal.GetDeltaSliderValueForInputs(new Vector2(10, 100), new Vector2(30, 5)));
		Assert.Equal(0f, horizontal.GetDeltaSliderValueForInputs(new Vector2(10, 200), new Vector2(30, 5)));
		horizontal.borderSizeFromBottom = 300f;
		Assert.Equal(30f, horizontal.GetDeltaSliderValueForInputs(new Vector2(10, 200), new Vector2(30, 5)));
	}

	[Fact]
	public void The_viewport_follows_the_corners_seen_by_the_source_camera()
	{
		Screen.width = 1000;
		Screen.height = 1000;
		Camera source = new GameObject("source").AddComponent<Camera>();
		source.orthographic = true;
		source.transform.position = new Vector3(0, 0, -10);
		GameObject go = new GameObject("viewport");
		go.AddComponent<Camera>().orthographic = true;
		UIViewport viewport = go.AddComponent<UIViewport>();
		viewport.sourceCamera = source;
		viewport.topLeft = new GameObject("topLeft").transform;
		viewport.topLeft.position = new Vector3(-2.5f, 2.5f, 0);
		viewport.bottomRight = new GameObject("bottomRight").transform;
		viewport.bottomRight.position = new Vector3(2.5f, -2.5f, 0);
		Host.Frame();
		// The source camera is orthographic with size 5 on a 1000 by 1000 screen, so x = -2.5 maps
		// to (-2.5/5 + 1)·0.5·1000 = 250 pixels, that is 0.25 of the width. The corners 5 units
		// apart therefore span 0.5 of the viewport.
		Assert.Equal(new Rect(0.25f, 0.25f, 0.5f, 0.5f), go.GetComponent<Camera>().rect);
		Assert.Equal(0.5f, go.GetComponent<Camera>().orthographicSize);
	}

	[Fact]
	public void The_OnGUI_hub_calls_its_delegates_until_the_last_one_leaves()
	{
		int calls = 0;
		OnGuiTrigger.OnGuiMethod method = () => calls++;
		OnGuiTrigger.AddDelegate(method);
		Host.Frame();
		Host.Frame();
		Assert.Equal(2, calls);
		OnGuiTrigger.RemoveDelegate(method);
		Host.Frame();
		Assert.Equal(2, calls);
		// Removing the last delegate leaves the hub object in place but disables its component,
		// which is why the call count stays at 2.
		Assert.False(Host.rootObjects.Single(go => go.name == "OnGuiTrigger (AutoInstantiated)").GetComponent<OnGuiTrigger>().enabled);
	}

	[Fact]
	public void Animation_events_are_kept_as_data_and_rebuilt_by_time_or_by_frame()
	{
		AnimationClip clip30 = new AnimationClip("clip30", 1f) { frameRate = 30 };
		AnimationClip clip60 = new AnimationClip("clip60", 1f) { frameRate = 60 };
		AnimationEventsHelper.AnimationEventData data = new AnimationEventsHelper.AnimationEventData(new AnimationEvent { time = 0.5f, functionName = "Hit", messageOptions = SendMessageOptions.DontRequireReceiver }, clip30);
		// An event at 0.5 s in a 30 fps clip lands on frame 0.5·30 = 15; rebuilt by frame in a 60
		// fps clip, frame 15 falls at 15/60 = 0.25 s.
		Assert.Equal(15, data.frame);
		AnimationEvent byFrame = data.CreateAnimationEventBasedOnFrame(clip60);
		Assert.Equal(0.25f, byFrame.time);
		Assert.Equal(SendMessageOptions.DontRequireReceiver, byFrame.messageOptions);
		AnimationEvent byTime = data.CreateAnimationEventBasedOnTime();
		Assert.Equal(0.5f, byTime.time);
		Assert.Equal("Hit", byTime.functionName);
		Assert.Equal(SendMessageOptions.DontRequireReceiver, byTime.messageOptions);
	}
}
