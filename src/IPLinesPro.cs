using System.Collections.Generic;
using UnityEngine;

public enum TypeLine: int {
	Strip = 0,
	LineList = 1,
	Normal = 2
} 

/// <summary>
/// Interactive thick lines are built facing the current camera's position. Fixed ones use an
/// orientation that ignores the camera.
/// </summary>
public enum BehaviorLine: int {
	Interactive = 0,
	Fixed = 1
} 
  
	/// <summary>
	/// Main IPLinesPro class.
	/// </summary>
static public class IPLinesPro
{	

	#region VARIABLES

		/// <summary>
	/// Lines list
	/// </summary>
	static List<GameObject> LineObjects = new List<GameObject>();
	/// <summary>
	/// Property to know the execution state of the application
	/// </summary>
	static bool isInRuntime = true;
	/// <summary>
	/// Property to know known if IPLinesPro is initialized
	/// </summary>
	static bool isInicialized = false;
	/// <summary>
	/// Line material
	/// </summary>
	static Material lineMaterial;
	/// <summary>
	/// Default Line material
	/// </summary>
	static Material defaultLineMaterial;
	/// <summary>
	/// GameObject that are contained all the lines
	/// </summary>
	static GameObject IPLinesProContainer;
	/// <summary>
	/// Main camera
	/// </summary>
	static Camera MyCamera;
	#endregion
	#region LINE MANAGEMENT	
	/// <summary>
	/// Deletes the line.
	/// </summary>
	/// <param name="_line">Line to be deleted</param>	
	static public void DeleteLine(GameObject _line){

	
		// Destroy is deferred to the end of the frame, but the list entry goes at once so later
		// loops skip it. An object not in the list is still destroyed. Edit mode needs
		// DestroyImmediate because Destroy is not allowed outside play mode.
		LineObjects.Remove(_line);

		if(isInRuntime){

			UnityEngine.Object.Destroy(_line);
		}else{

			UnityEngine.Object.DestroyImmediate(_line);
		}
	}
	
	/// <summary>
	/// Activates or deactivates all lines.
	/// </summary>
	/// <param name="_active">If set to <c>true</c> _active.</param>	
	static public void ActivateLines(bool _active){

		
		// This reaches only listed runtime lines, not wireframes, point frames or edit-mode lines.
		// A listed line destroyed other than through DeleteLine makes this loop throw.
		foreach(GameObject tmp in LineObjects){
			
			tmp.SetActive(_active);
		}	
		
	}
	
	/// <summary>
	/// Sets the render state of the lines.
	/// </summary>
	/// <param name="_active">If set to <c>true</c> _active.</param>	
	static public void RenderLines(bool _active){
		
		
		foreach(GameObject tmp in LineObjects){
			
			// Only the Renderer is toggled, so the object stays active, unlike with ActivateLines.
			tmp.GetComponent<Renderer>().enabled = _active;
		}	
		
	}
	#endregion
	#region CAMERA MANAGEMENT

	/// <summary>
	/// Set Camera used in lines
	/// </summary>
	/// <param name="_camera">Camera used to set the line</param>	
	static public void SetCamera(Camera _camera){

		
		// Null is accepted and makes every later thick line camera-independent.
		MyCamera = _camera;
	}
	
	/// <summary>
	/// Get Camera used in lines
	/// </summary>
	/// <returns>Camera used</returns>	
	static public Camera GetCamera(){
		
		
		return MyCamera;
	}
	#endregion
	#region MATERIAL MANAGEMENT

	/// <summary>
	/// Set the material used in lines
	/// </summary>
	/// <param name="_material">Material to be used to set the line</param>		
	static public void SetMaterial(Material _material){

		
		// A null material is ignored. Lines already drawn keep their material; only later draws
		// use the new one.
		if(_material){
			
			lineMaterial = _material;
			
		}	
	}
	
	/// <summary>
	/// Get the material used in lines
	/// </summary>
	/// <returns>Material used</returns>	
	static public Material GetMaterial(){
		
		
		return lineMaterial;			
	}
	
	/// <summary>
	/// Set the default material used in lines
	/// </summary>
	static public void SetDefaultMaterial(){

		
		// Called before Inicialize, this sets null, which Inicialize then replaces with the
		// default.
		lineMaterial = defaultLineMaterial;
	}
	#endregion
	#region INTERNAL STUFF		

	
	/// <summary>
	/// Sets the runtime flag.
	/// </summary>
	/// <param name="_flag">New flag.</param>	
	static public void SetRuntimeFlag(bool _flag){

		
		// The flag chooses between material/mesh and sharedMaterial/sharedMesh in every draw and
		// in SetColor. It also decides whether new lines are parented and listed.
		isInRuntime = _flag;
	}
	
	/// <summary>
	/// Set the line color
	/// </summary>
	/// <param name="_meshLine">Mesh Line to be colored</param>
	/// <param name="color">He color to be set</param>
	static public void SetColor(GameObject _meshLine, Color color){


		// At runtime, reading Renderer.material gives this renderer its own material copy, so
		// recolouring one line leaves others that share lineMaterial untouched. In edit mode
		// sharedMaterial is changed, which recolours every line using that material.
		if(isInRuntime){

		
			// Only these two shaders are recognised; a material with any other shader keeps its
			// colour. Particles/Additive takes the colour in _TintColor, and Custom/DoubleSided
			// takes it in both its main colour and _Back.
			if(_meshLine.GetComponent<Renderer>().material.shader == Shader.Find("Particles/Additive")){
				
				_meshLine.GetComponent<Renderer>().material.SetColor("_TintColor",color);
				
			}else if(_meshLine.GetComponent<Renderer>().material.shader == Shader.Find("Custom/DoubleSided")){
				
				_meshLine.GetComponent<Renderer>().material.color = color;
				_meshLine.GetComponent<Renderer>().material.SetColor("_Back",color);
			}
			
		}else{
			
			
			if(_meshLine.GetComponent<Renderer>().sharedMaterial.shader == Shader.Find("Particles/Additive")){
				
				_meshLine.GetComponent<Renderer>().sharedMaterial.SetColor("_TintColor",color);
				
			}else if(_meshLine.GetComponent<Renderer>().sharedMaterial.shader == Shader.Find("Custom/DoubleSided")){
				
				_meshLine.GetComponent<Renderer>().sharedMaterial.color = color;
				_meshLine.GetComponent<Renderer>().sharedMaterial.SetColor("_Back",color);
			}
			
		}
		
	}
	
	/// <summary>
	/// Inicialize this instance.
	/// </summary>
	static public void Inicialize(){	


		// Initialisation runs once; later calls do nothing even if the runtime flag or camera has
		// changed. A runtime line drawn once the container is gone (it goes with the scene it was
		// made in) runs it again.
		if(!isInicialized){
		
			// The container exists only if the flag was true at this run. Runtime-mode draws parent
			// new lines to it.
			if(isInRuntime){

				IPLinesProContainer = new GameObject();
				IPLinesProContainer.name = "Lines Pro Container";
	
			}

			// A camera set earlier is kept. Camera.main is only a fallback and may itself be null.
			if(MyCamera == null){

				MyCamera = Camera.main;
			}
		
			// The default is loaded by name from a Resources folder; a missing asset leaves it
			// null.
			defaultLineMaterial = Resources.Load("LineMaterial", typeof(Material)) as Material;

			// A material chosen through SetMaterial before initialisation wins over the default.
			if(lineMaterial == null){

				lineMaterial = defaultLineMaterial;
			}

			isInicialized = true;
		}
	}
	
	/// <summary>
	/// Lerp the specified pointA and pointB with the specific X factor.
	/// </summary>
	/// <param name="A">The point A.</param>
	/// <param name="B">The point B.</param>
	/// <param name="x">The x factor.</param>
	/// <returns>The interpolated position of the point.</returns>	
	static Vector3 LerpByDistance(Vector3 A, Vector3 B, float x){
	
		
		// A is moved toward B by x world units, not by a fraction. For example, A = (0,0,0), B =
		// (4,0,0), x = 1 gives (1,0,0). With x set to half their distance, A lands on the
		// midpoint; when A equals B, Normalize returns zero and A comes back unchanged.
		Vector3 P = x * Vector3.Normalize(B - A) + A;
		return P;
	}
	
	/// <summary>
	/// Make a quad from the start and the end coordinate.
	/// </summary>
	/// <param name="LineObj">The basecoordinate object. It is used to transform it to local position of the object</param>
	/// <param name="start">The start point of the quad.</param>
	/// <param name="end">The end point of the quad.</param>
	/// <param name="thickness">The thickness of the quad.</param>
	/// <returns>A quad defined by its four vertices.</returns>
	static Vector3[] MakeQuadBasic(GameObject LineObj, Vector3 start, Vector3 end, float thickness){
		
		Vector3[] coords = new Vector3[4];

		// cross(start, end) is the normal of the plane through the origin, start and end. The side
		// lies in that plane, perpendicular to the segment, with no camera involved. If start, end
		// and origin are collinear, the cross product is zero and the quad has zero width.
		Vector3 normalk = Vector3.Cross(start,end);		
      	Vector3 side = Vector3.Cross(normalk, (end - start));
     	side.Normalize();

		// Corners are stored in LineObj's local space, so the quad appears at the given world
		// points for LineObj's transform at build time. Moving the object afterwards moves the
		// line with it.
		coords[0] = LineObj.transform.InverseTransformPoint(start + side * thickness);
		coords[1] = LineObj.transform.InverseTransformPoint(end + side * thickness);
		coords[2] = LineObj.transform.InverseTransformPoint(end + side * -thickness);
		coords[3] = LineObj.transform.InverseTransformPoint(start + side * -thickness);

		return coords; 

	}	

	/// <summary>
	/// Make a quad from the start and the end coordinate.
	/// </summary>
	/// <param name="LineObj">The basecoordinate object. It is used to transform it to local position of the object</param>
	/// <param name="start">The start point of the quad.</param>
	/// <param name="end">The end point of the quad.</param>
	/// <param name="thickness">The thickness of the quad.</param>
	/// <returns>A quad defined by its four vertices.</returns>
	static Vector3[] MakeQuad(GameObject LineObj, Vector3 start, Vector3 end, float thickness)	{
		

		
		// With no camera (none set, none found, or cleared for Fixed), the camera-independent quad
		// is used.
		if(MyCamera == null){

			return MakeQuadBasic(LineObj,start,end, thickness);
		}

		Vector3[] coords = new Vector3[4];		

		// The side is perpendicular to both the view ray and the segment, so the quad faces the
		// camera as it stood at build time. Moving the camera later does not re-orient it. A
		// segment aimed straight at the camera gives a zero side and a zero-width quad.
		Vector3 normalk = MyCamera.transform.position - start;		
		normalk.Normalize();

		Vector3 side = Vector3.Cross(normalk, end - start);
		side.Normalize();
			
		coords[0] = LineObj.transform.InverseTransformPoint(start + side * thickness);
		coords[1] = LineObj.transform.InverseTransformPoint(end + side * thickness);
		coords[2] = LineObj.transform.InverseTransformPoint(end + side * -thickness);
		coords[3] = LineObj.transform.InverseTransformPoint(start + side * -thickness);

				
		return coords; 
	}	
	
	/// <summary>
	/// Creates a line meshed gameObject.
	/// </summary>
	/// <returns>The meshed line gameObject.</returns>
	/// <param name="_meshLine">Line that will be used</param>
	/// <param name="_name">Name of the mesh line</param>	
	static private GameObject CreateLineGameObject(GameObject _meshLine, string _name = "Line"){
		
		
		// Unity's bool conversion also treats a destroyed object as missing, so it is replaced by
		// a new one. A supplied object is reused as is and must already carry a MeshFilter and a
		// Renderer.
		if(!_meshLine){
			
			_meshLine = new GameObject();
			_meshLine.AddComponent<MeshFilter>();

			// Only runtime lines are named, parented to the container and listed for
			// ActivateLines, RenderLines and DeleteLine. Edit-mode lines are left unparented and
			// untracked.
			if(isInRuntime){

				_meshLine.AddComponent<MeshRenderer>();
				_meshLine.name = _name;

				if(!IPLinesProContainer){

					isInicialized = false;
					Inicialize();
				}
				_meshLine.transform.parent = IPLinesProContainer.transform;
				LineObjects.Add(_meshLine);
			}else{

				_meshLine.AddComponent<MeshRenderer>();				
			}		
			
			
		}
		return _meshLine;
		
	}

	#endregion
	
	#region LINES TOOLS
	/// <summary>	
	/// 
	/// This is the main line method. It allows to choose between many line types.
	/// 
	/// </summary>
	/// <param name="lineStart">Line Start.</param>
	/// <param name="lineEnd">Line End.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineType">Line type.
	/// If you choose this type, you must keep in mind the following:
	/// 
	/// 		- Strip lines are faster than LineList lines because the use less triangles in creation.
	/// 		- If you want to use the same vertices for multiple Strip lines, you must split them at procedural level, or IPLinesPro will ignore them as Line duplicated points.
	/// 		- When you are creating multiple strip lines the last point of the previous strip line will be interpolated between the start and the end point of current strip line.  
	/// 		- If you want to choose Strip lines, at least you gonna need four vertices to make it work.
	/// 			
	/// </param>
	/// <param name="lineBehavior">He behavior that lines will adopt, it can be translated by the camera and it can have a fixed position.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static public GameObject Line(Vector3 lineStart, Vector3 lineEnd, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip, BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null){

		
		// The camera is saved so the Fixed branches can restore it after clearing it.
		Camera MyTmpCamera = GetCamera();
		
		// Exactly 1 selects thin mesh lines with no width. Any other value, even 1.001, builds
		// quads thickness/100 world units wide.
		if(thickness == 1){
		
			if(lineType != TypeLine.Strip){
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawLine(lineStart, lineEnd, color, _meshLine);
					
				}else{

					SetCamera(null);
					_meshLine = DrawLine(lineStart, lineEnd, color, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
								
			}else{
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawStripLine(lineStart, lineEnd, color, _meshLine);

				}else{

					SetCamera(null);
					_meshLine = DrawStripLine(lineStart, lineEnd, color, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
			}

		}else{

			
			if(lineType != TypeLine.Strip){
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawLine(lineStart, lineEnd, color, thickness, _meshLine);
					
					
				}else{
					
					// Clearing the camera makes MakeQuad fall back to MakeQuadBasic. The saved
					// camera is put back right after, so later calls see the same global setting.
					SetCamera(null);
					_meshLine = DrawLine(lineStart, lineEnd, color, thickness, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
				
			}else{
				
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawStripLine(lineStart, lineEnd, color, thickness, _meshLine);
				
				}else{
					
					SetCamera(null);
					_meshLine = DrawStripLine(lineStart, lineEnd, color, thickness, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
			}
		}
		

 		return _meshLine;
	}

	/// <summary>	
	/// 
	/// This is the main line method. It allows to choose between many line types with multiple vertices.
	/// 
	/// </summary>
	/// <param name="points">Points.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineType">Line type.</param>
	/// <param name="lineBehavior">He behavior that lines will adopt, it can be translated by the camera and it can have a fixed position.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static public GameObject Line(Vector3[] points, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip, BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null){
		

		
		Camera MyTmpCamera = GetCamera();
		
		if(thickness == 1){
			
			if(lineType != TypeLine.Strip){
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawLine(points, color, _meshLine);
					
				}else{
	
					SetCamera(null);
					_meshLine = DrawLine(points, color, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
				
			}else{
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawStripLine(points, color, _meshLine);

				}else{
						
					SetCamera(null);
					_meshLine = DrawStripLine(points, color, _meshLine);
					SetCamera(MyTmpCamera);
					
				}

			}
		}else{
			
			
			if(lineType != TypeLine.Strip){
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawLine(points, color, thickness, _meshLine);

				}else{
						
					SetCamera(null);
					_meshLine = DrawLine(points, color, thickness, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
				
			}else{
				
				
				if(lineBehavior == BehaviorLine.Interactive){
					
					_meshLine = DrawStripLine(points, color, thickness, _meshLine);

				}else{
						
					SetCamera(null);
					_meshLine = DrawStripLine(points, color, thickness, _meshLine);
					SetCamera(MyTmpCamera);
					
				}
			}
		}

	

		
			return _meshLine;
	}
	
	/// <summary>	
	/// 
	/// This method allows you to create an object type bouding box easily.
	/// 
	/// </summary>
	/// <param name="bounds">Object bounds.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineType">Line type.</param>
	/// <param name="lineBehavior">He behavior that lines will adopt, it can be translated by the camera and it can have a fixed position.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static public GameObject Box(Bounds bounds, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip, BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null){

		Camera MyTmpCamera = GetCamera();
		
		if(thickness == 1){
			
			if(lineBehavior == BehaviorLine.Interactive){
				

				_meshLine = DrawBox(bounds, color, lineType, _meshLine);
				
			}else{

				SetCamera(null);
				_meshLine = DrawBox(bounds,color, lineType, _meshLine);
				SetCamera(MyTmpCamera);
				
			}		
			
		}else{
		
			if(lineBehavior == BehaviorLine.Interactive){

				_meshLine = DrawBox(bounds, color, thickness, lineType, _meshLine);
				
			}else{
				
				SetCamera(null);
				_meshLine = DrawBox(bounds, color, thickness, lineType, _meshLine);
				SetCamera(MyTmpCamera);
				
			}
		}
 		return _meshLine;
		
	}

	/// <summary>	
	/// 
	/// This method allows you to create an object type wireframe easily.
	/// 
	/// </summary>
	/// <param name="myTransform">Transform object.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineBehavior">He behavior that lines will adopt, it can be translated by the camera and it can have a fixed position.</param>
	/// <param name="wireframedObject">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static public GameObject WireFrame(Transform myTransform, Color color, float thickness = 1, BehaviorLine lineBehavior = BehaviorLine.Fixed, GameObject wireframedObject = null){


		// WireFrame defaults to Fixed, unlike the other entry points.
		if(lineBehavior == BehaviorLine.Interactive){
			
			wireframedObject = DrawWireFrame(myTransform, color, thickness, wireframedObject); 
			
		}else{

			Camera MyTmpCamera = GetCamera();
			
			SetCamera(null);
			wireframedObject = DrawWireFrame(myTransform, color, thickness, wireframedObject); 
			SetCamera(MyTmpCamera);
			
		}
				
		
		return wireframedObject;
		
	}

	/// <summary>	
	/// 
	/// This method allows you to create an object type circle easily.
	/// 
	/// </summary>
	/// <param name="segments">Circle segments.</param>
	/// <param name="radius">Circle radius.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineType">Line type.</param>
	/// <param name="lineBehavior">He behavior that lines will adopt, it can be translated by the camera and it can have a fixed position.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static public GameObject Circle(int segments, Vector2 radius, Color color, float thickness = 1, TypeLine lineType = TypeLine.Strip, BehaviorLine lineBehavior = BehaviorLine.Interactive, GameObject _meshLine = null){
		
		
		// Thickness is passed through unchanged; the callees switch to thin lines when it is
		// exactly 1.
		if(lineBehavior == BehaviorLine.Interactive){
			
			_meshLine = DrawCircle(segments, radius, color, thickness, lineType, _meshLine);

			
		}else{

			Camera MyTmpCamera = GetCamera();
			
			SetCamera(null);
			_meshLine = DrawCircle(segments, radius, color, thickness, lineType, _meshLine);
			SetCamera(MyTmpCamera);
			
		}
		
		return _meshLine;
		
	}
	
	/// <summary>	
	/// 
	/// This method will draw a basic line between two points with a MeshTopology.Line. 
	///  It is less efficient because it needs more triangles to be created but they have guaranteed to not have any kind of artifacts.
	/// 
	///</summary>
	/// <param name="lineStart">Line Start.</param>
	/// <param name="lineEnd">Line End.</param>
	/// <param name="color">Line color.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static private GameObject DrawLine(Vector3 lineStart, Vector3 lineEnd, Color color, GameObject _meshLine = null){
		
		
		// Two points make one segment in either topology.
		Vector3[] points = new Vector3[]{lineStart, lineEnd};
		return DrawLine(points, color, _meshLine);
	}
	
	/// <summary>	
	/// 
	/// This method will draw a basic line between the given points with a MeshTopology.Line. 
	/// It is less efficient because it needs more triangles to be created but they have guaranteed to not have any kind of artifacts.
	/// 
	///</summary>
	/// <param name="points">Line points.</param>
	/// <param name="color">Line color.</param>
	///	<param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static private GameObject DrawLine(Vector3[] points, Color color, GameObject _meshLine = null){
	
		
		if(!isInicialized){
			
			Inicialize();
			
		}
		
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		MeshFilter viewedModelFilter = _meshLine.GetComponent<MeshFilter>();
		
		// There is one vertex and one index per point. Lines topology reads indices in pairs, so
		// each pair is a separate segment; the UVs are all zero.
		Vector3[] verts = new Vector3[points.Length];
		Vector2[] uvs = new Vector2[points.Length];
		int[] indices = new int[points.Length];
		
		
		for(int i = 0; i < points.Length ; i ++){
			
			// Points go in unchanged as local vertices, whereas the thick variants convert from
			// world space. The two agree only while the object sits at the world origin with no
			// rotation or scale.
			verts[i] = points[i]; 			
		}

		for(int i = 0; i < points.Length ; i ++){
			
			uvs[i] = Vector2.zero; 
		}	
		
		for(int i = 0; i < points.Length ; i ++){

			
			indices[i] = i;
		}	

		Mesh mesh = new Mesh();
		mesh.vertices = verts;
		mesh.uv = uvs;
		mesh.SetIndices(indices, MeshTopology.Lines, 0);

		
		
		
		// This branch must match SetColor, which reads material or sharedMaterial by the same
		// flag. At runtime the mesh and material copy of the draw before are released; reading
		// mesh and material gives this line's own copies, so what another object shares is left
		// alone.
		if(isInRuntime){
			
			UnityEngine.Object.Destroy(viewedModelFilter.mesh);
			viewedModelFilter.mesh = mesh;
			UnityEngine.Object.Destroy(_meshLine.GetComponent<Renderer>().material);
			_meshLine.GetComponent<Renderer>().material = lineMaterial;
			
		}else{
			
			viewedModelFilter.sharedMesh = mesh;
			_meshLine.GetComponent<Renderer>().sharedMaterial = lineMaterial;
			
		}

		SetColor(_meshLine, color);

		return _meshLine;
		
		
	}
	
	/// <summary>	
	/// 
	/// This method will draw a basic line between two points with a MeshTopology.LineStrip. 
	/// It is more efficient because it needs fewer triangles to be created but they have some artifact issues when they modify aspect ratio.
	/// 
	///</summary>
	/// <param name="lineStart">Line Start.</param>
	/// <param name="lineEnd">Line End.</param>
	/// <param name="color">Line color.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static private GameObject DrawStripLine(Vector3 lineStart, Vector3 lineEnd, Color color, GameObject _meshLine = null){
		
		
		Vector3[] points = new Vector3[]{lineStart, lineEnd};
		return DrawStripLine(points, color, _meshLine);
	}
	
	/// <summary>	
	/// 
	/// This method will draw a basic line between the given points with a MeshTopology.LineStrip. 
	/// It is more efficient because it needs fewer triangles to be created but they have some artifact issues when they modify aspect ratio.
	/// 
	///</summary>
	/// <param name="points">Line points.</param>
	/// <param name="color">Line color.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>	
	static private GameObject DrawStripLine(Vector3[] points, Color color, GameObject _meshLine = null){
		
		
		if(!isInicialized){
			
			Inicialize();
			
		}
		
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		MeshFilter viewedModelFilter = _meshLine.GetComponent<MeshFilter>();
		
		Vector3[] verts = new Vector3[points.Length];
		Vector2[] uvs = new Vector2[points.Length];
		int[] indices = new int[points.Length]; 

		for(int i = 0; i < points.Length; i ++){

			verts[i] =  points[i]; 			
		}	

		for(int i = 0; i < points.Length ; i ++){

			uvs[i] = Vector2.zero; 
		}	

		for(int i = 0; i < points.Length ; i ++){	

			indices[i] = i;

		}	


		Mesh mesh = new Mesh();
		mesh.vertices = verts;
		mesh.uv = uvs;
		// LineStrip joins each point to the next, so N points draw N-1 connected segments.
		mesh.SetIndices(indices, MeshTopology.LineStrip, 0);

		mesh.RecalculateBounds();
		
		if(isInRuntime){

			UnityEngine.Object.Destroy(viewedModelFilter.mesh);
			viewedModelFilter.mesh = mesh;
			UnityEngine.Object.Destroy(_meshLine.GetComponent<Renderer>().material);
			_meshLine.GetComponent<Renderer>().material = lineMaterial;
			
		}else{			

			viewedModelFilter.sharedMesh = mesh;
			_meshLine.GetComponent<Renderer>().sharedMaterial = lineMaterial;
		}
		
		SetColor(_meshLine, color);

		return _meshLine;		
	}
	
	/// <summary>	
	/// 
	/// This method allows to create a Strip or LineList box (standard line between four points, 24 verts). It uses 24 vertices of length.
	/// 
	/// </summary>
	/// <param name="bounds">Bounds of the Box.</param>
	/// <param name="color">He color.</param>
	/// <param name="lineType">Line type.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	/// <returns>The box generated.</returns>	
	static private GameObject DrawBox(Bounds bounds,Color color, TypeLine lineType = TypeLine.Strip, GameObject _meshLine = null){
		
		
		// p0 to p3 lie on the top face (+Y extent) and p4 to p7 on the bottom; p0 is the max
		// corner and p7 the min corner.
		Vector3 p0 =  bounds.center + bounds.extents;
		Vector3 p1 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,1f,1f));
		Vector3 p2 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(1f,1f,-1f));
		Vector3 p3 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,1f,-1f));
		Vector3 p4 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(1f,-1f,1f));
		Vector3 p5 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,-1f,1f));
		Vector3 p6 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(1f,-1f,-1f));
		Vector3 p7 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,-1f,-1f));

		GameObject tmpLine;
		
		if(lineType == TypeLine.Strip){
			
			// This is one continuous path over all 12 edges: top loop p0-p1-p3-p2-p0, down to p4,
			// bottom loop p4-p5-p7-p6-p4. The verticals p6-p2, p3-p7 and p5-p1 are then reached by
			// retracing p4-p6, p2-p3 and p7-p5. That gives 16 points and 15 segments.
			Vector3[] points = new Vector3[]{p0, p1, p3, p2 ,p0, p4, p5, p7, p6, p4, p6 ,p2 ,p3 ,p7 , p5,p1};

			tmpLine = DrawStripLine(points, color, _meshLine);
			
		}else{
			
			// These are 12 separate pairs, one per box edge, 24 points in all.
			Vector3[] points = new Vector3[]{p0, p1, p0, p4, p0, p2, p3, p1 ,p3 ,p7 ,p3 ,p2 ,p6 ,p2 ,p6 ,p4 ,p6 ,p7 ,p5 ,p1 , p5, p4 , p5 ,p7 };
			tmpLine = DrawLine(points, color, _meshLine);
		}
		
		
		// The object is renamed after drawing, which overrides the "Line" name given to new
		// objects.
		tmpLine.name = "BoundingBox Mesh";
		return tmpLine;

		
	}
	
	/// <summary>	
	/// 
	/// This method wiil draw a line between the given points with an MeshTopology.Line and the specified thickness. 
	/// It is less efficient because it needs more triangles to be created but they have guaranteed to not have any kind of artifacts.
	/// 
	///</summary>	
	/// <param name="lineStart">Line Start.</param>
	/// <param name="lineEnd">Line End.</param>	
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static private GameObject DrawLine(Vector3 lineStart, Vector3 lineEnd, Color color, float thickness, GameObject _meshLine = null){
		

		Vector3[] points = new Vector3[]{lineStart, lineEnd};

		if(thickness == 1){
			
			return DrawLine(points, color, _meshLine);
		}else{
			
			return DrawLine(points, color, thickness, _meshLine);
		}

	}
	
	/// <summary>	
	/// 
	/// This method wiil draw a line between the given points with an MeshTopology.LineStrip and the specified thickness. 
	/// It is more efficient because it needs fewer triangles to be created but they have some artifact issues when they modify aspect ratio.
	/// 
	///</summary>	
	/// <param name="lineStart">Line Start.</param>
	/// <param name="lineEnd">Line End.</param>	
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static private GameObject DrawStripLine(Vector3 lineStart, Vector3 lineEnd, Color color, float thickness, GameObject _meshLine = null){
		

		Vector3[] points = new Vector3[]{lineStart, lineEnd};

		if(thickness == 1){

			return DrawStripLine(points, color, _meshLine);
		}else{
			
			return DrawStripLine(points, color, thickness, _meshLine);
		}
		
	}
	
	/// <summary>	
	/// 
	/// This method wiil draw a line with the specified thickness between the given points with MeshTopology.Quads.
	/// It is less efficient because it needs more triangles to be created but they have guaranteed to not have any kind of artifacts.
	/// 
	///</summary>
	/// <param name="points">Line points.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static private GameObject DrawLine(Vector3[] points, Color color, float thickness, GameObject _meshLine = null){
		
			
		if(thickness == 1){
		
			return DrawLine(points, color, _meshLine);
		}

		if(!isInicialized){
			
			Inicialize();
			
		}
		
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		MeshFilter viewedModelFilter = _meshLine.GetComponent<MeshFilter>();

		// This is the half width on each side. For example, thickness 5 gives 0.025 per side and
		// 0.05 in total.
		float lineWidth = thickness * 0.01f * 0.5f;
		

		// Points are taken in pairs, each pair a separate segment, so an odd count would leave a
		// point with no partner.
		if(points.Length % 2 != 0){

			Debug.LogWarning("IPLinesPro-DrawLine. IPLinesPro needs an even number of points or will not draw anything, man.");
			return null;
		}	

		// Each pair becomes four vertices, so vertices = points * 2. 65535 is the 16-bit index
		// limit Unity meshes use by default.
		if((points.Length * 2) > 65535){

			Debug.LogWarning("IPLinesPro-DrawLine. This line cannot be created. More than 65535 vertices are needed.");
			Debug.Log("Original verts Count: " + points.Length + " - Required verts for the line" + (points.Length * 2));
			return null;
		}	

		Vector3[] verts = new Vector3[points.Length * 2];
		Vector2[] uv = new Vector2[points.Length * 2];
		int[] indices = new int[points.Length * 2];

		int k = 0;

		// One quad is built per pair: k walks the points two at a time while i walks the vertices
		// four at a time.
		for(int i = 0; i <verts.Length; i += 4){		


			Vector3[] vertices;

			// In edit mode the camera-independent quad is always used.
			if(isInRuntime){

				vertices = MakeQuad(_meshLine, points[k], points[k+1], lineWidth);
				
			}else{
				
				vertices = MakeQuadBasic(_meshLine, points[k], points[k+1], lineWidth);
				
			}


			// MakeQuad returns corners as start+, end+, end-, start-. They are stored reversed
			// from the second on, so the winding flips and both start corners come first; the
			// smoothing and UV code index by these positions.
			verts[i] = vertices[0];
			verts[i+1] = vertices[3];
			verts[i+2] = vertices[2];
			verts[i+3] = vertices[1];

		
			// Joint smoothing runs only where this segment starts exactly where the previous pair
			// ended. verts[i] and verts[i+1] are this quad's start corners, and verts[i-1] and
			// verts[i-2] are the previous quad's end corners on the positive and negative side. A
			// corner within the threshold of its same-side neighbour is merged with it at their
			// midpoint. Otherwise it is moved toward the opposite-side corner by half the measured
			// gap, and that corner is snapped onto it.
			if(i >= 4){
				//Interpolate distance to adjust posible glitches.
				if(points[k] == points[k-1]){

					float distance = Vector3.Distance(verts[i], verts[i-1]);
					// The threshold is the full line width, thickness * 0.01, divided by 1.4. For
					// example, thickness 10 gives a width of 0.1 and a threshold of about 0.071.
					float tmp_threshold = (thickness * 0.01f)/1.4f; 
					
					if(distance <= tmp_threshold){
						
						verts[i] = LerpByDistance(verts[i],verts[i-1], distance * 0.5f);
						verts[i-1] = verts[i];
						
					}else{
						
						verts[i] = LerpByDistance(verts[i],verts[i-2],distance * 0.5f);
						verts[i-2] = verts[i];
					}
					
					
					distance = Vector3.Distance(verts[i+1], verts[i-2]);
					
					if(distance <= tmp_threshold ){
						
						verts[i+1] = LerpByDistance(verts[i+1],verts[i-2], distance * 0.5f);
						verts[i-2] = verts[i+1];
						
					}else{
						
						
						verts[i+1] = LerpByDistance(verts[i+1],verts[i-1], distance * 0.5f);
						verts[i-1] = verts[i+1];
						
					}
				}
			}
			
			k += 2;
			
		}

			
		// U runs along the line and V across it. Each quad's start corners copy the U of the
		// previous quad's end corners. The step is one over the quad count, points / 2, and the
		// last quad is forced to end at U = 1, which absorbs float rounding.
		k = 1;
		float aux_coord = (1f / (points.Length / 2));
		
		for (int i = 0; i< uv.Length; i+=4){
		
			
			float xCoord =  k * aux_coord;
			
			if(i == 0){
				
				uv[0] = new Vector2(0, 1);
				uv[1] = new Vector2(0, 0);
				
			}else{
				
				uv[i] = uv[i-1];
				uv[i+1] = uv[i-2];
				
			}
			
			
			uv[i+2] = new Vector2(xCoord ,0);
			uv[i+3] = new Vector2(xCoord ,1);
			
			if(i == (uv.Length - 4)){
				
				uv[i+2] = new Vector2(1 ,0);
				uv[i+3] = new Vector2(1 ,1);
				
			}
			
			k++;
		}
		
		
		// Quads topology reads indices in runs of four, one quad per run. The vertex counts above
		// are always multiples of four.
		for(int i = 0; i< indices.Length; i ++){
			
			indices[i] = i;
			
		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = verts;
		mesh.uv = uv; 
		mesh.SetIndices(indices, MeshTopology.Quads, 0);
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();

		
		if(isInRuntime){

			// A reused object's previous mesh is emptied and released before the new one replaces
			// it, and its material copy is released as in DrawLine.
			if(viewedModelFilter.mesh){

				viewedModelFilter.mesh.Clear();
				UnityEngine.Object.Destroy(viewedModelFilter.mesh);
			}
			viewedModelFilter.mesh = mesh;
			UnityEngine.Object.Destroy(_meshLine.GetComponent<Renderer>().material);
			_meshLine.GetComponent<Renderer>().material = lineMaterial;
			
		}else{
			
			if(viewedModelFilter.sharedMesh){
				viewedModelFilter.sharedMesh.Clear();
			}
			viewedModelFilter.sharedMesh = mesh;
			_meshLine.GetComponent<Renderer>().sharedMaterial = lineMaterial;
			
		}
		
		SetColor(_meshLine, color);
		
		return _meshLine;
		
	}
	
	/// <summary>	
	/// 
	/// This method wiil draw a basic line with MeshTopology.Quads between the given points with the specified thickness. 
	/// It is more efficient because it needs fewer triangles to be created but they have some artifact issues when they modify aspect ratio.
	/// 
	///</summary>
	/// <param name="points">Line points.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static private GameObject DrawStripLine(Vector3[] points, Color color, float thickness, GameObject _meshLine = null){
		
		
		if(thickness == 1){
			
			return DrawStripLine(points, color, _meshLine);
		}
		if(!isInicialized){
			
			Inicialize();
		}		
		
		_meshLine = CreateLineGameObject(_meshLine, "Line");
		MeshFilter viewedModelFilter = _meshLine.GetComponent<MeshFilter>();
		
		float lineWidth = thickness * 0.01f * 0.5f;

		// N points make N-1 joined segments of four vertices each; for example, 5 points give 16
		// vertices. An empty array gives a negative size and the allocation below throws
		// OverflowException; a single point gives an empty mesh.
		if(((points.Length-1)*4) > 65535){
			
			Debug.LogWarning("IPLinesPro-DrawStripLine. This line cannot be created. More than 65535 vertices are needed.");
			Debug.Log("Original verts Count: " + points.Length + " - Required verts for the line: " + ((points.Length-1)*4));
			return null;
		}
		
		Vector3[] verts = new Vector3[((points.Length-1)*4)];
		Vector2[] uv = new Vector2[((points.Length-1)*4)];
		int[] indices = new int[((points.Length-1)*4)];
		
		
		int k = 0;
		
		for(int i = 0; i < verts.Length ;i += 4){		

			Vector3[] vertices;

			if(isInRuntime){

				vertices = MakeQuad(_meshLine, points[k], points[k+1], lineWidth);
				
			}else{
				
				vertices = MakeQuadBasic(_meshLine, points[k], points[k+1], lineWidth);
				
			}

			verts[i] = vertices[0];
			verts[i+1] = vertices[3];
			verts[i+2] = vertices[2];
			verts[i+3] = vertices[1];

			// Every joint is smoothed here, because consecutive strip segments always share an
			// endpoint. The corner matching follows the same rules as in DrawLine.
			if(i >= 4){
				//Interpolate distance to adjust posible glitches.
				float distance = Vector3.Distance(verts[i], verts[i-1]);
				float tmp_threshold = (thickness * 0.01f)/1.4f; 
				
				if(distance <= tmp_threshold){
					
					verts[i] = LerpByDistance(verts[i],verts[i-1], distance * 0.5f);
					verts[i-1] = verts[i];

				}else{

					verts[i] = LerpByDistance(verts[i],verts[i-2],distance * 0.5f);
					verts[i-2] = verts[i];
				}
				
				
				distance = Vector3.Distance(verts[i+1], verts[i-2]);
					
				if(distance <= tmp_threshold ){
						
					verts[i+1] = LerpByDistance(verts[i+1],verts[i-2], distance * 0.5f);
					verts[i-2] = verts[i+1];
						

				}else{
					
						
					verts[i+1] = LerpByDistance(verts[i+1],verts[i-1], distance * 0.5f);
					verts[i-1] = verts[i+1];
						
						
				}
				
			}

			k ++;

		}



		k = 1;
		// The step is 1/(N-1) over N-1 quads. For example, 5 points give ends at 0.25, 0.5 and
		// 0.75, and the last is forced to exactly 1, which absorbs float rounding.
		float aux_coord = (1f / (points.Length - 1f));
		
		for (int i = 0; i< uv.Length; i += 4){


			float xCoord =  k * aux_coord;

			if(i == 0){

				uv[i] = new Vector2(0, 1);
				uv[i + 1] = new Vector2(0, 0);

			}else{

				uv[i] = uv[i - 1];
				uv[i + 1] = uv[i - 2];

			}


			uv[i + 2] = new Vector2(xCoord, 0);
			uv[i + 3] = new Vector2(xCoord, 1);

			if(i == (uv.Length - 4)){

				uv[i + 2] = new Vector2(1 ,0);
				uv[i + 3] = new Vector2(1 ,1);
				
			}
			
			k++;
		}
		

		for(int i = 0; i < indices.Length; i ++){

			indices[i] = i;	

		}
		
		Mesh mesh = new Mesh();
		mesh.vertices = verts;
		mesh.uv = uv; 
		mesh.SetIndices(indices, MeshTopology.Quads, 0);
	
		mesh.RecalculateNormals();
		mesh.RecalculateBounds();
		
		
		if(isInRuntime){
			
			UnityEngine.Object.Destroy(viewedModelFilter.mesh);
			viewedModelFilter.mesh = mesh;
			UnityEngine.Object.Destroy(_meshLine.GetComponent<Renderer>().material);
			_meshLine.GetComponent<Renderer>().material = lineMaterial;
			
		}else{
			
			viewedModelFilter.sharedMesh = mesh;
			_meshLine.GetComponent<Renderer>().sharedMaterial = lineMaterial;
			
		}
		
		SetColor(_meshLine, color);

		return _meshLine;
		
	}
	
	/// <summary>	
	/// 
	/// This method allows to create a box with Strip or LineList (standard line between four points, 24 verts), with the specified thickness.
	/// 
	/// </summary>
	/// <param name="bounds">Bounds of the object.</param>
	/// <param name="color">He color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineType">Line type.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static private GameObject DrawBox(Bounds bounds,Color color, float thickness, TypeLine lineType = TypeLine.Strip, GameObject _meshLine = null){
		
		
		// Exactly 1 forwards to the thin box; otherwise the same two point paths are used.
		if(thickness == 1){
			
			return DrawBox(bounds, color, lineType, _meshLine);
		}
		
		Vector3 p0 =  bounds.center + bounds.extents;
		Vector3 p1 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,1f,1f));
		Vector3 p2 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(1f,1f,-1f));
		Vector3 p3 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,1f,-1f));
		Vector3 p4 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(1f,-1f,1f));
		Vector3 p5 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,-1f,1f));
		Vector3 p6 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(1f,-1f,-1f));
		Vector3 p7 =  bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1f,-1f,-1f));

		GameObject tmpLine;
		
		if(lineType == TypeLine.Strip){
			
			Vector3[] points = new Vector3[]{p0, p1, p3, p2 ,p0, p4, p5, p7, p6, p4, p6 ,p2 ,p3 ,p7 , p5,p1};

			tmpLine = DrawStripLine(points, color, thickness, _meshLine);
			
		}else{
			
			Vector3[] points = new Vector3[]{p0, p1, p0, p4, p0, p2, p3, p1 ,p3 ,p7 ,p3 ,p2 ,p6 ,p2 ,p6 ,p4 ,p6 ,p7 ,p5 ,p1 , p5, p4 , p5 ,p7 };
			tmpLine = DrawLine(points, color, thickness, _meshLine);
		}
		
		
		tmpLine.name = "BoundingBox Mesh";
		return tmpLine;

		
	}
	
	/// <summary>	
	/// 
	/// This method allows to create a circle meshed line with the specified segments, radius and thickness.
	/// 
	/// </summary>
	/// <param name="segments">Circle segments.</param>
	/// <param name="radius">Circle radius.</param>
	/// <param name="color">Line color.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="lineType">Line type.</param>
	/// <param name="_meshLine">Mesh line that will be use in line manipulation, if is null will be create a new one.</param>
	static private GameObject DrawCircle(int segments,Vector2 radius,Color color, float thickness, TypeLine lineType = TypeLine.Strip, GameObject _meshLine = null){
		
		
		// segments + 1 points are made, so the last sample, at 360 degrees, repeats the first and
		// closes the loop.
		Vector3[] points = new Vector3[segments + 1];
		float x, y;
		float z = 0, tdeg = 0;
		
		// A segments value of 0 or -1 gives fewer than 2 points and returns null. Below -1, the
		// allocation above already throws.
		if(points.Length < 2){
			
			return null;
		}

		if(points.Length >= 65535){
			
			Debug.LogWarning("IPLinesPro-DrawCircle. This circle cannot be created using many segments. More than 65535 vertices are needed.");
			return null;
		}
		
		for (int i = 0; i < segments + 1; i++) {
						
			// Points lie in the XZ plane with Y = 0: X is scaled by radius.x and Z by radius.y, so
			// unequal values give an ellipse. For example, segments 4 and radius (1,1) give
			// (0,0,1), (1,0,0), (0,0,-1), (-1,0,0), (0,0,1), up to float rounding.
			x = Mathf.Sin (Mathf.Deg2Rad * tdeg) * radius.x;
			z = Mathf.Cos (Mathf.Deg2Rad * tdeg) * radius.y;
			y = 0.0f; 
			points[i] = new Vector3 (x, y, z);
			tdeg += (360.0f / (float)segments);
			
		}
		
		GameObject CircleMesh;

		if(lineType == TypeLine.Strip){
			
			CircleMesh = DrawStripLine(points, color, thickness, _meshLine);
			
		}else{

			// The pair layout repeats inner points, so the doubled count is checked.
			if((points.Length*2) >= 65535){
				
				Debug.LogWarning("IPLinesPro-DrawCircle. This circle cannot be created using many segments. More than 65535 vertices are needed.");
				return null;
			}	
			
			Vector3[] points2 = new Vector3[segments * 2];			
			
			int k = 0;			
			// Each pass writes one circle segment, i to i+1, as a separate pair in the layout
			// DrawLine expects, so odd segment counts close the circle too.
			for (int i = 0; i <points.Length - 1; i ++) {
				
				points2[k] = points[i];					
				points2[k + 1] = points[i + 1];					
				
				k += 2;
			}
			
			CircleMesh = DrawLine(points2, color, thickness, _meshLine);
		}
		
		// A draw refused at its own vertex limit gives null, which is passed on.
		if(CircleMesh != null){

			CircleMesh.name = "Circle";
		}
		
		return CircleMesh;
	}	
	
	/// <summary>	
	/// 
	/// This method return the set of vertices of the circle for the specified segments and radius.
	/// 
	/// </summary>
	/// <param name="segments">Circle segments.</param>
	/// <param name="radius">Circle radius.</param>
	static public Vector3[] GetCirclePoints(int segments, Vector2 radius){
		
		// This uses the same sampling as DrawCircle without its guards. segments 0 returns one
		// point at (0,0,radius.y), and values below -1 throw at allocation.
		Vector3[] points = new Vector3[segments + 1];
		float x, y;
		float z = 0, tdeg = 0;
		
			for (int i = 0; i < segments + 1; i++) {
				
				x = Mathf.Sin (Mathf.Deg2Rad * tdeg) * radius.x;
				z = Mathf.Cos (Mathf.Deg2Rad * tdeg) * radius.y;
				y = 0.0f; 
				points[i] = new Vector3 (x, y, z);
				tdeg += (360.0f / (float)segments);
				
			}
		
		return points;
	}
	
	/// <summary>	
	/// 
	/// This method creates a wireframe aspect line of the specified gameObject.
	/// 
	/// </summary>
	/// <returns>The wireframed mesh.</returns>
	/// <param name="myTransform">Object Transform.</param>
	/// <param name="thickness">Line thickness.</param>
	/// <param name="color">Line color.</param>
	/// <param name="wireframedObject">Wireframed Mesh.</param>
	static private GameObject DrawWireFrame(Transform myTransform, Color color, float thickness, GameObject  wireframedObject = null){
		
		MeshFilter myMeshFilter = myTransform.gameObject.GetComponent<MeshFilter>();
		SkinnedMeshRenderer mySkinnedMeshRenderer = myTransform.gameObject.GetComponent<SkinnedMeshRenderer>();
		
		// A MeshFilter or a SkinnedMeshRenderer is needed on the same object; without either, null
		// is returned and nothing is created.
		if(!myMeshFilter & !mySkinnedMeshRenderer){

			return null;
			
		}
		
		Mesh tmpMesh= null;
		
		if(myMeshFilter){

			if(isInRuntime){
				
				// At runtime MeshFilter.mesh gives the target its own mesh copy if it was sharing
				// one.
				tmpMesh = myMeshFilter.mesh;
				
			}else{
				
				tmpMesh = myMeshFilter.sharedMesh;		
			}
			
		}else if(mySkinnedMeshRenderer){
			
			// A skinned mesh contributes its stored vertices, not the currently animated pose.
			tmpMesh = mySkinnedMeshRenderer.sharedMesh;
			
		}
		

		// Each triangle (three indices) becomes its three edges as six pair points, so points =
		// indices * 2. For example, a cube of 12 triangles has 36 indices and gives 72 points. An
		// edge shared by two triangles appears twice.
		int wireframedMeshVertices = tmpMesh.triangles.Length * 2;

		// Thick lines double the count again inside DrawLine, so 72 points become 144 vertices.
		if(thickness != 1){

			if((wireframedMeshVertices * 2) > 65535){
				
				Debug.LogWarning("IPLinesPro-WireFrame. The mesh " + myTransform.name + ", cannot be wireframed. More than 65535 vertices are needed.");
				Debug.Log("Original triangles Count: " + tmpMesh.triangles.Length +" - Verts required wireframed mesh: "+(wireframedMeshVertices * 2));
				return null;

			}

		}else{


			if(wireframedMeshVertices > 65535){
				
				Debug.LogWarning("IPLinesPro-WireFrame. The mesh " + myTransform.name + ", cannot be wireframed. More than 65535 vertices are needed.");
				Debug.Log("Original triangles Count: " + tmpMesh.triangles.Length +" - Verts required wireframed mesh: "+wireframedMeshVertices);
				return null;
				
			}

		}
	

		if(!wireframedObject){
			
			// The object is created directly rather than through CreateLineGameObject, so it is
			// neither listed nor put under the container.
			wireframedObject = new GameObject();
			wireframedObject.name = "Wireframed Mesh";			

			wireframedObject.AddComponent<MeshFilter>();
			wireframedObject.AddComponent<MeshRenderer>();
			
		}
		
			
		// A reused object is still under its target, so it is unparented first; then this is the
		// identity, the thick path's conversion to local space leaves the mesh-space coordinates
		// unchanged, and the target's scale below is applied once.
		wireframedObject.transform.parent = null;
		wireframedObject.transform.position = Vector3.zero;
		wireframedObject.transform.rotation = Quaternion.identity;
		wireframedObject.transform.localScale = Vector3.one;
		
		Vector3[] verts = new Vector3[wireframedMeshVertices];
		
		int j = 0;
		for(int i = 0 ; i < tmpMesh.triangles.Length ; i += 3){
			
			verts[j] = tmpMesh.vertices[tmpMesh.triangles[i]];
			verts[j+1] = tmpMesh.vertices[tmpMesh.triangles[i+1]];
			
			verts[j+2] = tmpMesh.vertices[tmpMesh.triangles[i+1]];
			verts[j+3] = tmpMesh.vertices[tmpMesh.triangles[i+2]];
			
			verts[j+4] = tmpMesh.vertices[tmpMesh.triangles[i+2]];
			verts[j+5] = tmpMesh.vertices[tmpMesh.triangles[i]];	


			j += 6;
		}	
				
		// With thickness exactly 1, DrawLine falls through to thin lines.
		GameObject tmpObject = DrawLine(verts, color, thickness, wireframedObject);

		if(tmpObject != null){
			
			wireframedObject = tmpObject;
			// Copying the target's world pose and scale lays the mesh-space wire over the target.
			// Setting the parent afterwards keeps that world pose.
			wireframedObject.transform.position = myTransform.position;
			wireframedObject.transform.rotation = myTransform.rotation;
			wireframedObject.transform.localScale = myTransform.lossyScale;
			
			if(wireframedObject.transform.parent != myTransform.transform){
				wireframedObject.transform.parent = myTransform.transform;	
				
			}

			
			return wireframedObject;	
			
		}else{
			
			
			// On failure the object is destroyed even when the caller supplied it. Edit mode needs
			// DestroyImmediate because Destroy is not allowed outside play mode.
			if(isInRuntime){
				
				UnityEngine.Object.Destroy(wireframedObject);
				
			}else{
				
				UnityEngine.Object.DestroyImmediate(wireframedObject);
				
			}
			
			return null;
			
		}
		
	}

	/// <summary>	
	/// 
	/// This method creates a pointframe aspect line helper of the specified gameObject.
	/// 
	/// </summary>
	/// <returns>The pointframed object.</returns>
	/// <param name="myTransform">Object Transform.</param>
	/// <param name="pointColor">Point color.</param>	
	/// <param name="wireframedObject">Pointframed object.</param>	
	/// <param name="poputatePoints">Original (0) vertices or subdivide by 1.</param>	
	static public GameObject PointFrame(Transform myTransform, int poputatePoints, Color pointColor, GameObject  wireframedObject = null){
		
		if(!isInicialized){
			
			Inicialize();
			
		}
		
		MeshFilter myMeshFilter = myTransform.gameObject.GetComponent<MeshFilter>();
		SkinnedMeshRenderer mySkinnedMeshRenderer = myTransform.gameObject.GetComponent<SkinnedMeshRenderer>();
		
		if(!myMeshFilter & !mySkinnedMeshRenderer){
			
			return null;
			
		}
		
		Mesh tmpMesh= null;
		
		if(myMeshFilter){
			
			if(isInRuntime){
				
				tmpMesh = myMeshFilter.mesh;
				
			}else{
				
				tmpMesh = myMeshFilter.sharedMesh;		
			}
			
		}else if(mySkinnedMeshRenderer){
			
			tmpMesh = mySkinnedMeshRenderer.sharedMesh;
			
		}
		
		
		// A working copy keeps subdivision from altering the target's mesh. Vertices go in before
		// triangles because Unity checks triangle indices against the current vertex count.
		Mesh wireframedMesh = new Mesh();		
		
		wireframedMesh.vertices = tmpMesh.vertices;		
		wireframedMesh.normals = tmpMesh.normals;		
		wireframedMesh.uv = tmpMesh.uv;			
		wireframedMesh.triangles = tmpMesh.triangles;

		// Runs poputatePoints rounds of IPMeshHelper.Subdivide on the copy; 0 keeps the original
		// vertices.
		for(int i = 0; i < poputatePoints; i ++){
			
			IPMeshHelper.Subdivide(wireframedMesh);
			
		}

		int vertices = wireframedMesh.vertices.Length;
		
		// The limit is checked after subdividing, since that count is what gets drawn.
		if((vertices) > 65535){
			
			Debug.LogWarning("IPLinesPro-PointFrame. This mesh cannot be PointFramed at this subdivision. More than 65535 vertices are needed.");
			Debug.Log("Original verts Count: " + wireframedMesh.vertices.Length +" - Required pointframed mesh: "+(vertices));
			return null;
		}
			

		MeshFilter colorFiler;
		
		// Only a new object takes the target's pose and is parented to it. A supplied object keeps
		// its own placement and must carry a MeshFilter and a Renderer.
		if(!wireframedObject){
			
			wireframedObject = new GameObject();
			wireframedObject.name = "Pointframed Mesh";		
			wireframedObject.transform.position = myTransform.position;
			wireframedObject.transform.rotation = myTransform.rotation;
			wireframedObject.transform.localScale = myTransform.lossyScale;
			wireframedObject.transform.parent = myTransform.transform;			
			colorFiler = wireframedObject.AddComponent<MeshFilter>();
			wireframedObject.AddComponent<MeshRenderer>();
		}else{
			
			colorFiler = wireframedObject.GetComponent<MeshFilter>();
		}

		// Points topology draws one point per index, so every vertex appears once and the
		// triangles are dropped.
		int[] indices = new int[vertices];
		
		for(int i = 0; i < vertices; i++){

			indices[i] = i;  
		}
		
		
		Mesh mesh = new Mesh();
		mesh.vertices = wireframedMesh.vertices;
		mesh.uv = wireframedMesh.uv; 
		mesh.SetIndices(indices, MeshTopology.Points, 0);
		// The working copy is used up here.
		UnityEngine.Object.DestroyImmediate(wireframedMesh);
		

		mesh.RecalculateBounds();
		

		
		if(isInRuntime){
			
			UnityEngine.Object.Destroy(colorFiler.mesh);
			colorFiler.mesh = mesh;			
			UnityEngine.Object.Destroy(wireframedObject.GetComponent<Renderer>().material);
			wireframedObject.GetComponent<Renderer>().material = lineMaterial;	
			
			
		}else{			
			
			colorFiler.sharedMesh = mesh;
			wireframedObject.GetComponent<Renderer>().sharedMaterial = lineMaterial;

		}

		SetColor(wireframedObject, pointColor);		
		
		return wireframedObject;		

	}
	#endregion
	
}
