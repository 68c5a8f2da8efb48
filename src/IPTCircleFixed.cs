using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTCircleFixed : MonoBehaviour
{
    public Material LineMaterial;  //First you need to assign the default material

    private GameObject myLine1;//myLine1 is used to save a GameObject
    private GameObject myLine2;//myLine2 is used to save a GameObject

    private Bounds bounds;//Bounds is used to implement frustum culling to the line, so not all lines are drawn

    //Public Values which are Changed in the Editor

    public Color rayColor = Color.green;
    public float thickness = 2.0f;

    public int segments = 50; //it's used to define the numbers of segments that have the circumference
    public Vector2 radius = Vector2.one;

    public bool drawInGame = true;

    //Private Values used on an Inner way

    private Color rayColorAnt = Color.green;
    private float thicknessAnt = 2.0f;
    private int segmentsAnt = 50;
    private Vector2 radiusAnt = Vector2.one;

    /// <summary>
    /// Start copies the inspector values into the *Ant fields so the first frames after creation
    /// see no change and do not rebuild the mesh.
    /// </summary>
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

        // This branch runs on the first frame, and again whenever the line object no longer
        // exists. Later frames rebuild only when thickness, segments or radius differ from the
        // last built values.
        if (!myLine1)
        {
            myLine1 = IPLinesPro.Circle(segments, radius, rayColor, thickness, TypeLine.Strip, BehaviorLine.Fixed, null);
            UpdateTransform(myLine1);
        }
        else//When already exists a created line
        {
            //Just in case!
            if (segments < 2) segments = 2;

            // Color is not part of this test. A color change only updates the material below and
            // never rebuilds the mesh.
            if ((thicknessAnt != thickness) || (segmentsAnt != segments) || (radiusAnt != radius))
            {
                IPLinesPro.SetCamera(null);
                // The line is returned to the origin with identity rotation and unit scale before
                // it is rebuilt. UpdateTransform then places it on this object again, so keep this
                // order.
                ResetTransform(myLine1);
                myLine1 = IPLinesPro.Circle(segments, radius, rayColor, thickness, TypeLine.Strip, BehaviorLine.Fixed, myLine1);
                UpdateTransform(myLine1);

                thicknessAnt = thickness;
                segmentsAnt = segments;
                radiusAnt = radius;
            }

            bounds = myLine1.GetComponent<Renderer>().bounds;
            Plane[] CamPlanes;
            CamPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            // Color is applied only while the line's bounds are inside the main camera frustum.
            // rayColorAnt keeps its old value meanwhile, so a change made off screen is applied
            // once the line comes into view.
            if (GeometryUtility.TestPlanesAABB(CamPlanes, bounds))
            {
                //The line is in view of the camera
                if (rayColorAnt != rayColor)
                {
                    myLine1.GetComponent<Renderer>().material.color = rayColor;
                    myLine1.GetComponent<Renderer>().material.SetColor("_Back", rayColor);//This is showed when the mesh camera is between the two faces
                    myLine1.GetComponent<Renderer>().material.SetColor("_TintColor", rayColor);//Just use with transparents material
                    rayColorAnt = rayColor;
                }
            }
        }

        IPLinesPro.SetDefaultMaterial();//This is not obligatory, it only reset the material to the original created at the begining

        //Now the drawInGame
        if (drawInGame)
        {
            if (!myLine1.GetComponent<Renderer>().enabled) myLine1.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            if (myLine1.GetComponent<Renderer>().enabled) myLine1.GetComponent<Renderer>().enabled = false;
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

    /// <summary>
    /// Copies this object's position and rotation, then parents the line to it. Scale is copied
    /// only when thickness is not exactly 1; at thickness 1 the line keeps the unit scale set by
    /// ResetTransform.
    /// </summary>
    void UpdateTransform(GameObject _Line)
    {
        _Line.transform.position = transform.position;
        _Line.transform.rotation = transform.rotation;
        if (thickness != 1)
            _Line.transform.localScale = transform.localScale;
        _Line.transform.parent = transform;
    }
}
