using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTLineSnake_LinesPro : MonoBehaviour
{
    public Material LineMaterial;  //First you need to assign the default material

    private Vector3[] lineSegments;

    private GameObject myLine;//myLine is used to save a GameObject

    //Public Values which are Changed in the Editor

    public Color lineColor = Color.green;
    public float thickness = 2.0f;
    /// <summary>
    /// The point count is fixed at 20 and is not shown in the inspector. Start sizes lineSegments
    /// from it, so changing it at runtime would not resize the array.
    /// </summary>
    int numSegments = 20;

    public int lenght = 20;
    public float frecuency = 1.5f;
    public float amplitude = 1f;

    void Start()
    {
        IPLinesPro.Inicialize();

        lineSegments = new Vector3[numSegments];
    }


    void Update()
    {
        //Firts you need to set a new material
        IPLinesPro.SetMaterial(LineMaterial);

        //WORK WITH THE PONINTS OF THE LINE, WE'LL NEED THIS "SNAKE" MUST BE IN YPLANE
        lineSegments[0] = Vector3.zero;
        Vector3 _offset = Vector3.zero;
        for (int i = 1; i < numSegments; i++)
        {
            // Point i sits at i/numSegments of lenght along x. With 20 points and lenght 20,
            // points are 1 unit apart and the last one is at x = 19, not 20.
            _offset.x = Mathf.Lerp(0.0f, lenght, (float)i / numSegments);
            // The phase uses the point index, so neighbours are 1 radian apart. Time.time ×
            // frecuency makes the wave travel.
            _offset.y = Mathf.Sin(i + Time.time * frecuency) * amplitude;

            lineSegments[i] = _offset;

        }

        if (myLine)
        {
            // The line is reset to the origin before it is rebuilt, and UpdateTransform places it
            // on this object again after the call.
            ResetTransform(myLine);
        }
        myLine = IPLinesPro.Line(lineSegments, lineColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, myLine);
        myLine.GetComponent<Renderer>().material.SetColor("_TintColor", lineColor);//This is only working for transparents shaders

        UpdateTransform(myLine);

        IPLinesPro.SetDefaultMaterial();//This is not obligatory, it only reset the material to the original created at the begining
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
