using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTCircleSnake1 : MonoBehaviour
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

        IPLinesPro.SetMaterial(LineMaterial);

        //CirclePoints
        if (verts == null)
        {
            // No helper mesh is used here. The circle points come straight from GetCirclePoints
            // and are kept in verts across frames.
            verts = IPLinesPro.GetCirclePoints(segments, radius);
        }
        else//When already exists a created line
        {
            //Just in case!
            if (segments < 2) segments = 2;

            // Points are regenerated only when a shape value differs from its *Ant copy. Color is
            // handled separately below.
            if ((thicknessAnt != thickness) || (segmentsAnt != segments) || (radiusAnt != radius))
                verts = IPLinesPro.GetCirclePoints(segments, radius);
        }

        if (snakeEffect)
        {
            for (int i = 0; i < verts.Length; i++)
            {
                // y is replaced in place on every frame, so a value left over from the previous
                // frame never carries into the new one. Neighbouring points are 1 radian apart in
                // phase.
                verts[i].y = Mathf.Sin(i + Time.time * frecuency) * amplitude;
            }

            if (myLine2)
            {
                ResetTransform(myLine2);
            }

            myLine2 = IPLinesPro.Line(verts, rayColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, myLine2);

            UpdateTransform(myLine2);
        }

        // myLine2 is only created inside the snakeEffect branch. snakeEffect is private and always
        // true here, so myLine2 exists by this point.
        bounds = myLine2.GetComponent<Renderer>().bounds;
        Plane[] CamPlanes;
        CamPlanes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
        // Color is applied only while the line's bounds are inside the main camera frustum. Until
        // then the change waits in rayColorAnt.
        if (GeometryUtility.TestPlanesAABB(CamPlanes, bounds))
        {
            //The line is in view of the camera
            if (rayColorAnt != rayColor)
            {
                myLine2.GetComponent<Renderer>().material.color = rayColor;
                myLine2.GetComponent<Renderer>().material.SetColor("_Back", rayColor);//This is showed when the mesh camera is between the two faces
                myLine2.GetComponent<Renderer>().material.SetColor("_TintColor", rayColor);//This is only working for transparents shaders
                rayColorAnt = rayColor;
            }
        }

        IPLinesPro.SetDefaultMaterial();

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
        // Scale is copied only when thickness is not exactly 1.
        if (thickness != 1)
            _Line.transform.localScale = transform.localScale;
        _Line.transform.parent = transform;
    }
}
