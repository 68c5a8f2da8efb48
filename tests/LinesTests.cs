/*
 * Checks the IPLinesPro line library and its demo components by counting mesh vertices and reading
 * topology, tint colour and renderer bounds. Component tests read the lines they create from
 * private fields through Field, and call Engine.Frame to let them build or rebuild. Library tests
 * call IPLinesPro directly. Every test calls Fresh first. Vertex counts follow three layouts: a
 * thin line has one vertex per point, a thick joined strip has (points-1)*4 and thick pairs have
 * points*2.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The line library (IPLinesPro), its components and the rules the drawing rests on.
public class LinesTests
{
	/// <summary>
	/// Four corners of a unit square: three segments when joined, two when taken in pairs.
	/// </summary>
	static readonly Vector3[] Four = { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(1, 1, 0), new Vector3(0, 1, 0) };

	// Unity starts each play with the library's statics fresh; here the tests share one process.
	static void Fresh()
	{
		Engine.Reset();
		// Resets each private static of IPLinesPro by its type: bools become false except
		// isInRuntime, which becomes true; lists of GameObjects are emptied in place; any other
		// field is set to null.
		foreach (FieldInfo f in typeof(IPLinesPro).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			if (f.FieldType == typeof(bool)) f.SetValue(null, f.Name == "isInRuntime");
			else if (f.FieldType == typeof(List<GameObject>)) ((List<GameObject>)f.GetValue(null)).Clear();
			else f.SetValue(null, null);
	}

	/// <summary>
	/// Tagged MainCamera. Line_InteractiveFacesTheCameraAndFixedIgnoresIt expects
	/// IPLinesPro.GetCamera to return this camera without any SetCamera call.
	/// </summary>
	static Camera Cam(Vector3 at)
	{
		var go = new GameObject("cam") { tag = "MainCamera" };
		go.transform.position = at;
		return go.AddComponent<Camera>();
	}

	/// <summary>
	/// Reads a private instance field by name. A wrong name makes GetField return null, and the
	/// call then throws.
	/// </summary>
	static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
	static Mesh M(GameObject line) => line.GetComponent<MeshFilter>().mesh;
	static int Verts(GameObject line) => M(line).vertices.Length;
	static MeshTopology Topo(GameObject line) => M(line).GetTopology(0);
	/// <summary>
	/// Most lines carry their colour in the _TintColor property. The circle components' recolouring
	/// is checked through material.color instead.
	/// </summary>
	static Color Tint(GameObject line) => line.GetComponent<Renderer>().material.GetColor("_TintColor");
	static Bounds Box(GameObject line) => line.GetComponent<Renderer>().bounds;
	/// <summary>
	/// Passes when the two vectors are less than 1e-4 apart, and prints both vectors on failure.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) => Assert.True(Vector3.Distance(want, got) < 1e-4f, want + " != " + got);

	// ---- the components (jobs 16, 17) ----

	[Fact]
	public void IPTLine_DrawsItsPointsInPairsInItsColourAndFollowsThem()
	{
		Fresh();
		// Runs through the game console. The six points set afterwards make three pairs, 6*2 = 12
		// vertices in the thick pair layout, and the colour prints as 1,0,0,1 once rayColor is
		// set.
		string o = GameSession.Play("add Lines IPTLine\nwait 0.1\nshow\nset Lines IPTLine lineSegments 0,0,0 1,0,0 0,1,0 1,1,0 0,0,0 1,1,1\n"
			+ "set Lines IPTLine rayColor 1,0,0,1\nset Lines IPTLine LineMaterial LineMaterial\nwait 0.1\nshow");
		Assert.Equal(new[] { "line Line: 8 vertices (green)", "line Line: 12 vertices (1,0,0,1)" }, o.Split('\n').Where(l => l.StartsWith("line ")));
		Assert.Equal("LineMaterial", GameObject.Find("Lines").GetComponent<IPTLine>().LineMaterial.name);
	}

	[Fact]
	public void IPTStripLine_DrawsOneJoinedLineAndFollowsThicknessAndColour()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTStripLine>();
		Engine.Frame();
		GameObject line = Field<GameObject>(c, "myLine");
		// 12 = (4-1)*4, so the default is four points drawn thick and joined. At thickness 1 the
		// same four points give 4 vertices in a LineStrip.
		Assert.Equal(12, Verts(line));
		c.thickness = 1; c.rayColor = Color.blue; c.drawInGame = false;
		Engine.Frame();
		Assert.Equal(4, Verts(line));
		Assert.Equal(MeshTopology.LineStrip, Topo(line));
		Assert.Equal(Color.blue, Tint(line));
		// With drawInGame false the line still exists, but its renderer is disabled.
		Assert.False(line.GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void IPTCircleFixed_RebuildsOnAShapeChangeAndRecoloursInView()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTCircleFixed>();
		c.transform.position = new Vector3(1, 0, 0);
		Engine.Frame(); Engine.Frame();
		GameObject line = Field<GameObject>(c, "myLine1");
		// 200 = 50*4. After segments is set to 10 the circle rebuilds to 10*4 = 40 vertices, and
		// its bounds stay centred on the parent at x 1.
		Assert.Equal(200, Verts(line));
		Assert.Same(c.transform, line.transform.parent);
		Assert.Equal(Color.green, Tint(line));
		c.segments = 10; c.rayColor = Color.red;
		Engine.Frame();
		Assert.Equal(40, Verts(line));
		// This recolour is checked on material.color rather than on the tint.
		Assert.Equal(Color.red, line.GetComponent<Renderer>().material.color);
		Assert.InRange(Box(line).center.x, 0.99f, 1.01f);
	}

	[Fact]
	public void IPTCircleInteractive_RebuildsEveryFrameAndFollowsItsRadius()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTCircleInteractive>();
		Engine.Frame(); Engine.Frame();
		GameObject line = Field<GameObject>(c, "myLine1");
		// With the default radius the half width is about 1. Setting the radius to 3,3 widens it
		// to about 3 on the next frame.
		Assert.InRange(Box(line).extents.x, 0.99f, 1.05f);
		c.radius = new Vector2(3, 3); c.rayColor = Color.yellow;
		Engine.Frame();
		Assert.InRange(Box(line).extents.x, 2.99f, 3.05f);
		Assert.Equal(Color.yellow, line.GetComponent<Renderer>().material.color);
	}

	[Fact]
	public void IPTCircleSnake_DrawsAWavingCircleOverAHiddenHelper()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTCircleSnake>();
		c.amplitude = 2;
		Engine.Frame();
		GameObject helper = Field<GameObject>(c, "myLine1"), line = Field<GameObject>(c, "myLine2");
		// myLine1 is a helper whose renderer is off; the visible wave is myLine2.
		Assert.False(helper.GetComponent<Renderer>().enabled);
		// The wave runs through the helper's vertices, joined as one strip.
		Assert.Equal((Verts(helper) - 1) * 4, Verts(line));
		// Amplitude 2 gives a half height near 2, and amplitude 0 flattens it to almost nothing.
		Assert.InRange(Box(line).extents.y, 1.5f, 2.1f);
		c.amplitude = 0; c.rayColor = Color.red;
		Engine.Frame();
		Assert.InRange(Box(line).extents.y, 0f, 0.1f);
		Assert.Equal(Color.red, Tint(line));
	}

	[Fact]
	public void IPTCircleSnake1_DrawsItsFiftyOnePointsAsAStripAndFollowsSegments()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTCircleSnake1>();
		Engine.Frame();
		GameObject line = Field<GameObject>(c, "myLine2");
		// 200 = (51-1)*4 for the default 51 points; 9 segments give 9*4 = 36.
		Assert.Equal(200, Verts(line));
		c.segments = 9; c.rayColor = Color.red;
		Engine.Frame();
		Assert.Equal(36, Verts(line));
		Assert.Equal(Color.red, Tint(line));
	}

	[Fact]
	public void IPTLineSnake_DrawsThroughIPLineProRendererRelativeToItsObject()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTLineSnake>();
		c.transform.position = new Vector3(5, 0, 0);
		Engine.Frame(); Engine.Frame();
		// IPTLineSnake draws through the IPLineProRenderer on its own object, so the line is read
		// from that component.
		GameObject line = Field<GameObject>(c.GetComponent<IPLineProRenderer>(), "myLine");
		// 20 vertices in a LineStrip are 20 thin points, and the first sits at the object's
		// position, 5,0,0.
		Assert.Equal(20, Verts(line));
		Assert.Equal(MeshTopology.LineStrip, Topo(line));
		Near(new Vector3(5, 0, 0), M(line).vertices[0]);
		Assert.Equal(Color.blue, Tint(line));
		c.useStripLines = false; c.startWidth = 4; c.numSegments = 10; c.startColor = Color.red;
		Engine.Frame();
		// With strip lines off, width 4 and 10 segments, the same 20 vertices come as thick pairs,
		// 10 points * 2, drawn as Quads.
		Assert.Equal(20, Verts(line));
		Assert.Equal(MeshTopology.Quads, Topo(line));
		Assert.Equal(Color.red, Tint(line));
	}

	[Fact]
	public void IPTLineSnake_LinesPro_DrawsOneJoinedSnakeAndFollowsItsLength()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var c = new GameObject("x").AddComponent<IPTLineSnake_LinesPro>();
		Engine.Frame();
		GameObject line = Field<GameObject>(c, "myLine");
		// 76 = (20-1)*4, a thick joined strip of 20 points. Raising lenght to 40 doubles the half
		// width from about 9.5 to about 19.
		Assert.Equal(76, Verts(line));
		Assert.InRange(Box(line).extents.x, 9.4f, 9.6f);
		c.lenght = 40; c.lineColor = Color.red;
		Engine.Frame();
		Assert.InRange(Box(line).extents.x, 18.9f, 19.1f);
		Assert.Equal(Color.red, Tint(line));
	}

	[Fact]
	public void IPTLightingBolt_LinesPro_ReachesItsTargetEveryFrameWhateverItsPointCount()
	{
		Fresh(); Cam(new Vector3(0, 0, -30));
		var target = new GameObject("t");
		target.transform.position = new Vector3(10, 0, 0);
		var c = new GameObject("x").AddComponent<IPTLightingBolt_LinesPro>();
		c.targets = new[] { target }; c.inaccuracy = 0.1f; c.arcVariation = 0.5f;
		// The bolt is rebuilt every frame, so twenty frames are checked. Each time its right edge
		// must lie near the target at x 10.
		for (int i = 0; i < 20; i++)
		{
			Engine.Frame();
			Assert.InRange(Box(Field<GameObject>(c, "myLine")).max.x, 9.4f, 12.1f);
		}
		// After the target moves up to y 10, the next frame's bolt reaches there and takes the new
		// colour.
		target.transform.position = new Vector3(0, 10, 0); c.lineColor = Color.red;
		Engine.Frame();
		GameObject line = Field<GameObject>(c, "myLine");
		Assert.InRange(Box(line).max.y, 9.4f, 12.1f);
		Assert.Equal(Color.red, Tint(line));
	}

	[Fact]
	public void IPBoundingBox_BoxesItsRenderersAndLabelsTheData()
	{
		Fresh(); Cam(new Vector3(0, 0, -10));
		var root = new GameObject("root");
		root.AddComponent<SpriteRenderer>();
		var child = new GameObject("child");
		child.AddComponent<SpriteRenderer>();
		child.transform.position = new Vector3(3, 0, 0);
		child.transform.parent = root.transform;
		var leaf = new GameObject("leaf");
		leaf.AddComponent<SpriteRenderer>();
		leaf.transform.position = new Vector3(3, 3, 0);
		leaf.transform.parent = child.transform;
		var c = root.AddComponent<IPBoundingBox>();
		c.showData = true;
		Engine.Frame();
		var boxes = Field<List<GameObject>>(c, "BoxObjects");
		// The combined box, then one per renderer.
		Bounds all = new Bounds(new Vector3(1.5f, 1.5f, 0), new Vector3(4, 4, 0));
		// The per-renderer boxes follow in the order root, child, leaf.
		Assert.Equal(new[] { all, new Bounds(Vector3.zero, new Vector3(1, 1, 0)), new Bounds(new Vector3(3, 0, 0), new Vector3(1, 1, 0)),
			new Bounds(new Vector3(3, 3, 0), new Vector3(1, 1, 0)) }, boxes.Select(b => M(b).bounds));
		// The combined box is red, and showData puts its bounds text into GUI.Drawn. With
		// drawInGame off, every box renderer is disabled and the text is no longer drawn.
		Assert.Equal(Color.red, Tint(boxes[0]));
		Assert.Contains(all.ToString(), GUI.Drawn);
		c.drawInGame = false;
		Engine.Frame();
		Assert.All(boxes, b => Assert.False(b.GetComponent<Renderer>().enabled));
		Assert.DoesNotContain(all.ToString(), GUI.Drawn);
	}

	[Fact]
	public void IPBillboard_TurnsToTheCameraWhileVisibleOnItsAllowedAxes()
	{
		Fresh(); Cam(new Vector3(0, 5, -10));
		// Each billboard has a SpriteRenderer and starts turned 90 degrees about y, so any turn it
		// makes shows in its rotation.
		IPBillboard Make(Vector3 at)
		{
			var go = new GameObject("b");
			go.AddComponent<SpriteRenderer>();
			go.transform.position = at;
			go.transform.rotation = Quaternion.Euler(0, 90, 0);
			return go.AddComponent<IPBillboard>();
		}
		// hidden sits at z -50, behind the camera at z -10, and should keep its starting rotation.
		IPBillboard plain = Make(Vector3.zero), smooth = Make(Vector3.zero), hidden = Make(new Vector3(0, 0, -50));
		smooth.smoothRotation = true; smooth.AllowXrotation = false; smooth.AllowZrotation = false;
		Engine.Frame(); Engine.Frame();
		// With the camera at 0,5,-10 and plain at the origin, plain's forward should point
		// straight at the camera.
		Assert.True(Vector3.Distance(plain.transform.forward, new Vector3(0, 5, -10).normalized) < 0.01f);
		Vector3 e = smooth.transform.eulerAngles;
		// With X and Z rotation off, only the yaw changes. The yaw that faces a camera at negative
		// z is 180, and smooth rotation moves from 90 toward it without arriving in two frames,
		// hence 91 to 179.
		Assert.True((e.x < 0.01f || e.x > 359.99f) && (e.z < 0.01f || e.z > 359.99f), e.ToString());
		Assert.InRange(e.y, 91f, 179f);
		Assert.Equal(Quaternion.Euler(0, 90, 0), hidden.transform.rotation);
	}

	// ---- the library calls (job 15) ----

	[Fact]
	public void Line_StripJoinsPointsAndOtherTypesTakePairs_ThinAndThick()
	{
		Fresh();
		// Without a line type the points are joined as a strip; TypeLine.Normal takes them in
		// pairs.
		GameObject strip = IPLinesPro.Line(Four, Color.red), pairs = IPLinesPro.Line(Four, Color.red, 1, TypeLine.Normal);
		Assert.Equal((4, MeshTopology.LineStrip), (Verts(strip), Topo(strip)));
		Assert.Equal((4, MeshTopology.Lines), (Verts(pairs), Topo(pairs)));
		// Thick: a quad per segment, (N-1)*4 vertices joined, N*2 in pairs.
		Assert.Equal(12, Verts(IPLinesPro.Line(Four, Color.red, 5)));
		Assert.Equal(8, Verts(IPLinesPro.Line(Four, Color.red, 5, TypeLine.LineList)));
		// One thick segment from up to one is a single quad of 4 vertices.
		GameObject one = IPLinesPro.Line(Vector3.up, Vector3.one, Color.red, 5, TypeLine.Normal);
		Assert.Equal((4, MeshTopology.Quads), (Verts(one), Topo(one)));
		// thickness/100 wide
		Assert.Equal(0.05f, Vector3.Distance(M(one).vertices[0], M(one).vertices[1]), 4);
		// The two-point overload without a thickness gives a thin line of 2 vertices.
		Assert.Equal(2, Verts(IPLinesPro.Line(Vector3.zero, Vector3.right, Color.red)));
	}

	[Fact]
	public void Line_InteractiveFacesTheCameraAndFixedIgnoresIt()
	{
		Fresh();
		// Worked case: the camera is at 0,11,0 above a line along x at y 1, and thickness 10 gives
		// a half width of 0.05. The interactive line offsets its first vertex in z, to 0,1,-0.05.
		// The fixed line offsets it in y, to 0,0.95,0.
		Camera cam = Cam(new Vector3(0, 11, 0));
		Vector3 a = new Vector3(0, 1, 0), b = new Vector3(1, 1, 0);
		Near(new Vector3(0, 1, -0.05f), M(IPLinesPro.Line(a, b, Color.red, 10)).vertices[0]);
		Assert.Same(cam, IPLinesPro.GetCamera());
		Near(new Vector3(0, 0.95f, 0), M(IPLinesPro.Line(a, b, Color.red, 10, TypeLine.Strip, BehaviorLine.Fixed)).vertices[0]);
		Assert.Same(cam, IPLinesPro.GetCamera());
		// Once the camera is cleared, the interactive line comes out like the fixed one.
		IPLinesPro.SetCamera(null);
		Near(new Vector3(0, 0.95f, 0), M(IPLinesPro.Line(a, b, Color.red, 10)).vertices[0]);
	}

	[Fact]
	public void Box_DrawsTheTwelveEdgesOfTheBounds()
	{
		Fresh();
		// A box of size 2 at the origin has its corners at ±1 on each axis, so every edge is 2
		// long and every corner has squared length 3.
		var bounds = new Bounds(Vector3.zero, Vector3.one * 2);
		GameObject list = IPLinesPro.Box(bounds, Color.red, 1, TypeLine.Normal), strip = IPLinesPro.Box(bounds, Color.red);
		Assert.Equal("BoundingBox Mesh", list.name);
		Vector3[] v = M(list).vertices;
		var edges = new HashSet<string>();
		for (int i = 0; i < v.Length; i += 2)
		{
			Assert.Equal(2, Vector3.Distance(v[i], v[i + 1]));
			// Each pair's two ends are sorted by text, so an edge drawn either way round counts
			// once; twelve distinct edges must remain.
			edges.Add(string.Join(" ", new[] { v[i], v[i + 1] }.OrderBy(p => p.ToString())));
		}
		Assert.Equal(12, edges.Count);
		Assert.All(v, p => Assert.Equal(3, p.sqrMagnitude));
		// The joined box passes through 16 points: (16-1)*4 = 60 when thick. The 12 edges as thick
		// pairs are 24 points * 2 = 48.
		Assert.Equal(16, Verts(strip));
		Assert.Equal(bounds, M(strip).bounds);
		Assert.Equal(60, Verts(IPLinesPro.Box(bounds, Color.red, 3)));
		Assert.Equal(48, Verts(IPLinesPro.Box(bounds, Color.red, 3, TypeLine.Normal, BehaviorLine.Fixed)));
	}

	[Fact]
	public void Circle_SamplesSegmentsPlusOnePointsOnTheEllipseInXZ()
	{
		Fresh();
		// Four segments give 5 points on an ellipse in the XZ plane, with radius 2 on x and 1 on
		// z, starting and ending at 0,0,1.
		Vector3[] want = { new Vector3(0, 0, 1), new Vector3(2, 0, 0), new Vector3(0, 0, -1), new Vector3(-2, 0, 0), new Vector3(0, 0, 1) };
		Vector3[] points = IPLinesPro.GetCirclePoints(4, new Vector2(2, 1));
		GameObject circle = IPLinesPro.Circle(4, new Vector2(2, 1), Color.red);
		Assert.Equal("Circle", circle.name);
		Vector3[] drawn = M(circle).vertices;
		for (int i = 0; i < 5; i++) { Near(want[i], points[i]); Near(want[i], drawn[i]); }
		// Thick and joined, 5 points give (5-1)*4 = 16.
		Assert.Equal(16, Verts(IPLinesPro.Circle(4, Vector2.one, Color.red, 3)));
		// In pairs, points i and i+1 make segment i.
		Vector3[] pairs = M(IPLinesPro.Circle(4, new Vector2(2, 1), Color.red, 1, TypeLine.Normal, BehaviorLine.Fixed)).vertices;
		for (int i = 0; i < 4; i++) { Near(want[i], pairs[2 * i]); Near(want[i + 1], pairs[2 * i + 1]); }
		// Three segments as a LineList give 6 vertices. The last one is forward, the start point,
		// which closes the circle.
		Vector3[] odd = M(IPLinesPro.Circle(3, Vector2.one, Color.red, 1, TypeLine.LineList)).vertices;
		Assert.Equal(6, odd.Length);
		Near(Vector3.forward, odd[5]);
		// Zero segments give null rather than an empty line.
		Assert.Null(IPLinesPro.Circle(0, Vector2.one, Color.red));
	}

	/// <summary>
	/// A unit quad placed at x 2, built from up to two triangles, 0-2-1 and 1-2-3, that share the
	/// edge 1-2. With triangles set to 1 only the first is kept, and vertex 3 goes unused.
	/// </summary>
	static GameObject Target(int triangles)
	{
		var go = new GameObject("target");
		go.transform.position = new Vector3(2, 0, 0);
		var mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.one }, normals = Enumerable.Repeat(Vector3.back, 4).ToArray(),
			uv = new[] { Vector2.zero, Vector2.right, Vector2.up, Vector2.one } };
		mesh.triangles = new[] { 0, 2, 1, 1, 2, 3 }.Take(triangles * 3).ToArray();
		go.AddComponent<MeshFilter>().mesh = mesh;
		go.AddComponent<MeshRenderer>();
		return go;
	}

	[Fact]
	public void WireFrame_DrawsEachTriangleEdgeOverItsTarget()
	{
		Fresh();
		GameObject target = Target(2);
		target.transform.localScale = Vector3.one * 2;
		GameObject wire = IPLinesPro.WireFrame(target.transform, Color.red);
		// Each triangle's three edges are drawn separately, the shared one included: 2*3 edges
		// give 12 thin vertices, or 24 in quads at thickness 4.
		Assert.Equal((12, MeshTopology.Lines), (Verts(wire), Topo(wire)));
		Assert.Same(target.transform, wire.transform.parent);
		Near(new Vector3(2, 0, 0), wire.transform.position);
		// Passing the wire as the last argument redraws into that same object.
		Assert.Same(wire, IPLinesPro.WireFrame(target.transform, Color.red, 4, BehaviorLine.Interactive, wire));
		Assert.Equal((24, MeshTopology.Quads), (Verts(wire), Topo(wire)));
		// The wire is parented to the target, so it takes on the target's scale of 2.
		Assert.Equal(Vector3.one * 2, wire.transform.lossyScale);
		// An object without a mesh gives null.
		Assert.Null(IPLinesPro.WireFrame(new GameObject("bare").transform, Color.red));
	}

	[Fact]
	public void PointFrame_ShowsEveryVertexAndSubdividesThroughSharedMidEdgePoints()
	{
		Fresh();
		GameObject target = Target(2);
		GameObject points = IPLinesPro.PointFrame(target.transform, 0, Color.red);
		Assert.Equal((4, MeshTopology.Points), (Verts(points), Topo(points)));
		Assert.Equal(Color.red, Tint(points));
		// Two triangles: 5 edges, one shared, give 5 new points; then 16 edges give 16 more.
		Assert.Equal(9, Verts(IPLinesPro.PointFrame(target.transform, 1, Color.red)));
		Mesh twice = M(IPLinesPro.PointFrame(target.transform, 2, Color.red));
		Assert.Equal(25, twice.vertices.Length);
		// The centre 0.5,0.5 is the midpoint of vertices 1 and 2, whose uvs 1,0 and 0,1 average to
		// 0.5,0.5.
		int half = System.Array.IndexOf(twice.vertices, new Vector3(0.5f, 0.5f, 0));
		Assert.Equal(new Vector2(0.5f, 0.5f), twice.uv[half]);
		// The target's own mesh still has its 4 vertices.
		Assert.Equal(4, target.GetComponent<MeshFilter>().mesh.vertices.Length);
	}

	[Fact]
	public void DeleteActivateAndRender_ReachTheListedLines()
	{
		Fresh();
		GameObject a = IPLinesPro.Line(Four, Color.red), b = IPLinesPro.Line(Four, Color.red);
		// Runtime lines are parented to a container object and listed, and ActivateLines and
		// RenderLines reach them through that.
		Assert.Equal("Lines Pro Container", a.transform.parent.name);
		IPLinesPro.ActivateLines(false);
		Assert.False(a.activeSelf || b.activeSelf);
		IPLinesPro.ActivateLines(true);
		// RenderLines switches only the renderers and leaves the objects active.
		IPLinesPro.RenderLines(false);
		Assert.True(a.activeSelf);
		Assert.False(a.GetComponent<Renderer>().enabled || b.GetComponent<Renderer>().enabled);
		IPLinesPro.DeleteLine(a);
		// After one frame Unity's deferred destroy has run and a equals null. ActivateLines still
		// reaches b afterwards.
		Engine.Frame();
		Assert.True(a == null);
		IPLinesPro.ActivateLines(false);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void LinesDrawnAfterASceneLoad_GoInANewContainer()
	{
		Fresh();
		// The first line is drawn on the splash. After 3.5 seconds the menu scene has loaded, and
		// the second line must again find a Lines Pro Container to go in.
		string o = GameSession.Play("add L IPTStripLine\nwait 3.5\nadd L IPTStripLine\nwait 0.1\nshow Lines Pro Container");
		Assert.Contains("Lines Pro Container at", o);
	}

	[Fact]
	public void Redraw_ReleasesTheMeshAndMaterialCopyOfTheDrawBefore()
	{
		Fresh();
		GameObject line = IPLinesPro.Line(Four, Color.red);
		Mesh mesh = M(line);
		Material copy = line.GetComponent<Renderer>().material;
		// Passing the existing line redraws into it. After a frame, the first draw's mesh and
		// material copy are both destroyed, and the line holds 12 thick vertices in blue.
		IPLinesPro.Line(Four, Color.blue, 5, TypeLine.Strip, BehaviorLine.Interactive, line);
		Engine.Frame();
		Assert.True(mesh == null && copy == null);
		Assert.Equal((12, Color.blue), (Verts(line), Tint(line)));
	}

	[Fact]
	public void Material_DefaultIsSharedButEachRuntimeLineKeepsItsColour()
	{
		Fresh();
		// After Inicialize the default material uses Particles/Additive.
		IPLinesPro.Inicialize();
		Shader additive = Shader.Find("Particles/Additive");
		Assert.Same(additive, IPLinesPro.GetMaterial().shader);
		GameObject red = IPLinesPro.Line(Four, Color.red), blue = IPLinesPro.Line(Four, Color.blue, 4);
		Assert.Equal((Color.red, Color.blue), (Tint(red), Tint(blue)));
		// Each runtime line gets its own material with the default shader, so the red and blue
		// lines keep their own colours.
		Assert.Same(additive, red.GetComponent<Renderer>().material.shader);
		var twoSided = new Material(Shader.Find("Custom/DoubleSided"));
		IPLinesPro.SetMaterial(twoSided);
		// SetMaterial(null) leaves the material set just before it in use. The next line uses the
		// double-sided shader and gets its colour in both color and _Back.
		IPLinesPro.SetMaterial(null);
		GameObject green = IPLinesPro.Line(Four, Color.green);
		Material m = green.GetComponent<Renderer>().material;
		Assert.Equal((twoSided.shader, Color.green, Color.green), (m.shader, m.color, m.GetColor("_Back")));
		// The material passed in keeps its clear colour, so the line was coloured on a copy.
		Assert.Equal(Color.clear, twoSided.color);
		IPLinesPro.SetDefaultMaterial();
		Assert.Same(additive, IPLinesPro.GetMaterial().shader);
	}

	[Fact]
	public void RuntimeFlagOff_LinesShareTheMaterialAndAreNotListed()
	{
		Fresh();
		// With the runtime flag off, lines get no container and no list entry. They share one
		// material whose tint is the last colour drawn, and ActivateLines does not reach them.
		IPLinesPro.SetRuntimeFlag(false);
		GameObject red = IPLinesPro.Line(Four, Color.red), blue = IPLinesPro.Line(Four, Color.blue);
		Assert.Null(red.transform.parent);
		Assert.Null(GameObject.Find("Lines Pro Container"));
		Assert.Same(red.GetComponent<Renderer>().sharedMaterial, blue.GetComponent<Renderer>().sharedMaterial);
		Assert.Equal(Color.blue, red.GetComponent<Renderer>().sharedMaterial.GetColor("_TintColor"));
		IPLinesPro.ActivateLines(false);
		Assert.True(red.activeSelf);
	}

	// ---- the rules the drawing rests on ----

	[Fact]
	public void Refusals_OddThickPairsAndThe65535VertexLimits()
	{
		Fresh();
		var log = new StringWriter();
		// Refusal messages are written through Engine.Out, which is captured here.
		Engine.Out = log;
		// The coordinates repeat with periods 7 and 3, so neighbouring points always differ.
		Vector3[] Pts(int n) => Enumerable.Range(0, n).Select(i => new Vector3(i % 7, i % 3, 0)).ToArray();
		// Three points cannot be split into pairs for thick quads, so the call logs an even-number
		// message and returns null. Thin pairs accept the same three points.
		Assert.Null(IPLinesPro.Line(Pts(3), Color.red, 5, TypeLine.Normal));
		Assert.Contains("even number", log.ToString());
		Assert.Equal(3, Verts(IPLinesPro.Line(Pts(3), Color.red, 1, TypeLine.Normal)));
		// Pairs need points*2 vertices, strips (points-1)*4.
		Assert.Equal(65532, Verts(IPLinesPro.Line(Pts(32766), Color.red, 5, TypeLine.Normal)));
		// 32766*2 = 65532 fits and 32768*2 = 65536 does not. As a strip, 16383*4 = 65532 fits and
		// 16384*4 = 65536 does not.
		Assert.Null(IPLinesPro.Line(Pts(32768), Color.red, 5, TypeLine.Normal));
		Assert.Equal(65532, Verts(IPLinesPro.Line(Pts(16384), Color.red, 5)));
		Assert.Null(IPLinesPro.Line(Pts(16385), Color.red, 5));
		// A circle of segments+1 points; the pair layout doubles it.
		Assert.Equal(65534, Verts(IPLinesPro.Circle(65533, Vector2.one, Color.red)));
		// 65534 segments make 65535 points and are refused. The pair layout is refused at 32767
		// segments: 32768 points doubled is 65536.
		Assert.Null(IPLinesPro.Circle(65534, Vector2.one, Color.red));
		Assert.Null(IPLinesPro.Circle(32767, Vector2.one, Color.red, 1, TypeLine.Normal));
		// A triangle subdivided n times has (2^n+1)(2^n+2)/2 points, 33153 at 8 and 131841 at 9,
		// here with the target's unused fourth vertex.
		GameObject target = Target(1);
		// At 8 subdivisions 257*258/2 = 33153 points, plus the unused fourth vertex, give 33154.
		Assert.Equal(33154, Verts(IPLinesPro.PointFrame(target.transform, 8, Color.red)));
		Assert.Null(IPLinesPro.PointFrame(target.transform, 9, Color.red));
		Assert.Contains("More than 65535 vertices", log.ToString());
	}
}
