using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTCircleSnake : MonoBehaviour
{
    public Material LineMaterial;  //First you need to assign the default material

    private GameObject myLine1;//myLine1 is used to save a GameObject
    private GameObject myLine2;//myLine2 is used to save a GameObject

    private Bounds bounds;//Bounds is used to implement frustum culling to the line, so not all lines are drawn

    private MeshFilter meshLineFilter;
    private Vector3[] verts;

    //Public Values which are Changed in the Editor

    public Color rayColor = Color.green;
    public float thickness = 2.0f;

    public int segments = 50; //it's used to define the numbers of segments that have the circumference
    public Vector2 radius = Vector2.one;

    public bool drawInGame = true;

    private bool snakeEffect = true;//It's prefered to have it alwais true to work this example properly
    public float frecuency = 1.5f;
    public float amplitude = 1f;


    //Private Values used on an Inner way

    private Color rayColorAnt = Color.green;
    private float thicknessAnt = 2.0f;
    private int segmentsAnt = 50;
    private Vector2 radiusAnt = Vector2.one;

    void Start()
    {
        rayColorAnt = rayColor;
        thicknessAnt = thickness;
        segmentsAnt = segments;
        radiusAnt = radius;

        IPLinesPro.Inicialize();
    }

    void Update()
    {
        if (!enabled)
            return;

        //Firts you need to set a new material
        IPLinesPro.SetMaterial(LineMaterial);

        if (!myLine1)
        {
            // myLine1 is a helper circle whose vertices feed the wave. Its renderer is switched
            // off every frame further down, and myLine2 is the line that is actually drawn.
            myLine1 = IPLinesPro.Circle(segments, radius, rayColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, null);
            UpdateTransform(myLine1);

            //Work with the Vertices    

            meshLineFilter = myLine1.GetComponent<MeshFilter>();
            // verts holds the helper's vertex positions. The wave loop indexes it with the
            // helper's vertex count, so both must have the same length.
            verts = new Vector3[meshLineFilter.mesh.vertices.Length];

            for (int i = 0; i < meshLineFilter.mesh.vertices.Length; i++)
            {
                verts[i] = meshLineFilter.mesh.vertices[i];
            }
        }
        else//When already exists a created line
        {
            //Just in case!
            if (segments < 2) segments = 2;

            if ((thicknessAnt != thickness) || (segmentsAnt != segments) || (radiusAnt != radius))
            {
                IPLinesPro.SetCamera(null);
                ResetTransform(myLine1);
                myLine1 = IPLinesPro.Circle(segments, radius, rayColor, thickness, TypeLine.Strip, BehaviorLine.Fixed, myLine1);
                UpdateTransform(myLine1);

                thicknessAnt = thickness;
                segmentsAnt = segments;
                radiusAnt = radius;

                //Work with the Vertices
                meshLineFilter = myLine1.GetComponent<MeshFilter>();
                // verts is reallocated to the new vertex count so the wave loop still matches the
                // rebuilt helper mesh.
                verts = new Vector3[meshLineFilter.mesh.vertices.Length];

                for (int i = 0; i < meshLineFilter.mesh.vertices.Length; i++)
                {
                    verts[i] = meshLineFilter.mesh.vertices[i];
                }
            }

            bounds = myLine1.GetComponent<Renderer>().bounds;
            Plane[] CamPlanes;
            CamPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            if (GeometryUtility.TestPlanesAABB(CamPlanes, bounds))
            {
                //The line is in view of the camera
                if (rayColorAnt != rayColor)
                {
                    myLine1.GetComponent<Renderer>().material.color = rayColor;
                    myLine1.GetComponent<Renderer>().material.SetColor("_Back", rayColor);//This is showed when the mesh camera is between the two faces
                    myLine1.GetComponent<Renderer>().material.SetColor("_TintColor", rayColor);//This is only working for transparents shaders
                    rayColorAnt = rayColor;
                }
            }
        }

        // snakeEffect is private and starts true, and nothing here sets it false. The drawInGame
        // block below relies on this, because it reads myLine2, which is only created inside this
        // branch.
        if (snakeEffect)
        {
            //now the wawe
            for (int i = 0; i < meshLineFilter.mesh.vertices.Length; i++)
            {
                // Only y is overwritten, so x and z keep the circle shape. The phase uses the
                // vertex index, so neighbouring vertices are 1 radian apart. With frecuency 1.5 at
                // 2 s, vertex 0 gets sin(3) × amplitude ≈ 0.14 × amplitude.
                verts[i].y = Mathf.Sin(i + Time.time * frecuency) * amplitude;
            }

            if (myLine2)
            {
                // The wave line is reset to the origin before it is rebuilt, and it is placed on
                // this object again right after.
                ResetTransform(myLine2);
            }

            myLine2 = IPLinesPro.Line(verts, rayColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, myLine2);
            UpdateTransform(myLine2);
        }

        IPLinesPro.SetDefaultMaterial();//This is not obligatory, it only reset the material to the original created at the begining

        //disable and desable
        if (myLine1.GetComponent<Renderer>().enabled)
            myLine1.GetComponent<Renderer>().enabled = false;

        //Now the drawInGame
        if (drawInGame)
        {
            if (!myLine2.GetComponent<Renderer>().enabled) myLine2.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            if (myLine2.GetComponent<Renderer>().enabled) myLine2.GetComponent<Renderer>().enabled = false;
        }
    }

    /// <summary>
    /// Reset the transform of a game object
    /// </summary>
    /// <param name="_Line"></param>
    void ResetTransform(GameObject _Line)
    {
        _Line.transform.position = Vector3.zero;
        _Line.transform.rotation = Quaternion.identity;
        _Line.transform.localScale = Vector3.one;
    }

    void UpdateTransform(GameObject _Line)
    {
        _Line.transform.position = transform.position;
        _Line.transform.rotation = transform.rotation;
        if (thickness != 1)
            _Line.transform.localScale = transform.localScale;
        _Line.transform.parent = transform;
    }
}
