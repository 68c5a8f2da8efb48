using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTLightingBolt_LinesPro : MonoBehaviour
{
    public Material LineMaterial;  //First you need to assign the default material

    /// <summary>
    /// Targets are visited in array order, and each bolt segment continues from where the previous
    /// target's path ended. Every entry must be assigned.
    /// </summary>
    public GameObject[] targets;//Tagets variable defines the targets ofset of the origin of the lights

    private GameObject myLine;//myLine is used to save a GameObject

    //Public Values which are Changed in the Editor

    public Color lineColor = Color.green;
    public float thickness = 2.0f;

    List<Vector3> points = new List<Vector3>();

    [Range(0.2f, 5)]
    public float arcLength = 2.0f;
    [Range(0.01f, 5)]
    public float arcVariation = 2.0f;
    [Range(0.01f, 4)]
    public float inaccuracy = 1.0f;

    void Start()
    {
        IPLinesPro.Inicialize();
    }

    void Update()
    {
        //Firts you need to set a new material
        IPLinesPro.SetMaterial(LineMaterial);

        Vector3 start = transform.position;
        // The path always starts at this object. points is cleared at the end of Update, so each
        // frame builds a fresh bolt.
        points.Add(transform.position);
        foreach (GameObject target in targets)
        {
            Vector3 end;
            // The path steps toward the target until it is within 0.5 units of it.
            while (Vector3.Distance(target.transform.position, start) > 0.5f)
            {
                end = target.transform.position - start;
                end.Normalize();

                end = Randomize(end, (inaccuracy));
                // Each step's length is a random value between the two bounds. With arcLength 2
                // and arcVariation 0.5, a step is 1 to 2 units long.
                end *= Random.Range(arcLength * arcVariation, arcLength);
                end += start;

                points.Add(end);
                start = end;
            }
        }

        Vector3[] lineSegments = new Vector3[points.Count];
        points.CopyTo(lineSegments);

        myLine = IPLinesPro.Line(lineSegments, lineColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, myLine);
        myLine.GetComponent<Renderer>().material.SetColor("_TintColor", lineColor);//This is only working for transparents shaders
        IPLinesPro.SetDefaultMaterial();

        points.Clear();
    }
    Vector3 Randomize(Vector3 v3, float _inaccuracy)
    {
        // Each axis is jittered by up to ±inaccuracy and the result is renormalized. Only the
        // direction changes, and a larger inaccuracy bends the bolt more.
        v3 += new Vector3(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f)) * _inaccuracy;
        v3.Normalize();
        return v3;
    }
}
