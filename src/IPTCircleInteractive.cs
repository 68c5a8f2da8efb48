using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTCircleInteractive : MonoBehaviour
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

    /// <summary>
    /// Only the color is tracked here, because the circle mesh is rebuilt every frame and picks up
    /// shape changes directly.
    /// </summary>
    void Start()
    {
        rayColorAnt = rayColor;

        IPLinesPro.Inicialize();
    }

    void Update()
    {
        if (!enabled)
            return;

        //Firts you need to set a new material
        IPLinesPro.SetMaterial(LineMaterial);

        // This branch runs on the first frame and whenever the line object is gone. After that,
        // the else branch regenerates the mesh on every frame.
        if (!myLine1)
        {
            myLine1 = IPLinesPro.Circle(segments, radius, rayColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, null);
            UpdateTransform(myLine1);
        }
        else//When already exists a created line
        {
            //Just in case!
            if (segments < 2) segments = 2;

            //This method is interactive with no camera and regenerate the mesh each frame in case of declared public values were changed
            ResetTransform(myLine1);
            // The previous object is passed back in, and the result replaces it. The transform is
            // reset before the call and reapplied after it.
            myLine1 = IPLinesPro.Circle(segments, radius, rayColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, myLine1);
            UpdateTransform(myLine1);

            bounds = myLine1.GetComponent<Renderer>().bounds;
            Plane[] CamPlanes;
            CamPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            // Color changes reach the material only while the line's bounds are inside the main
            // camera frustum.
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
    /// Scale is copied only when thickness is not exactly 1. Otherwise the unit scale from
    /// ResetTransform stays.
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
