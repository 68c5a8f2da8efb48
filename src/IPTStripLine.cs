using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTStripLine : MonoBehaviour
{
    public Material LineMaterial;  //First you need to assign the default material

    private GameObject myLine;//myLine is used to save a GameObject

    //Public Values which are Changed in the Editor

    public Color rayColor = Color.green;
    public float thickness = 2.0f;

    public Vector3[] lineSegments = { new Vector3(1f, 1, 0f), new Vector3(4f, 1, 0f), new Vector3(7.0f, 7.0f, 0f), new Vector3(4.0f, 9, 0f) };

    public bool drawInGame = true;

    void Start()
    {
        IPLinesPro.Inicialize();
    }

    void Update()
    {
        if (!enabled)
            return;

        //Firts you need to set a new material
        IPLinesPro.SetMaterial(LineMaterial);

        // The line is rebuilt every frame from lineSegments, with the previous object passed back
        // in. Inspector edits to the points show on the next frame.
        myLine = IPLinesPro.Line(lineSegments, rayColor, thickness, TypeLine.Strip, BehaviorLine.Interactive, myLine);
        // The tint is set on every frame, so a change to rayColor appears without any change
        // tracking.
        myLine.GetComponent<Renderer>().material.SetColor("_TintColor", rayColor);//This is only working for transparents shaders
        IPLinesPro.SetDefaultMaterial();//This is not obligatory, it only reset the material to the original created at the begining

        //Now the drawInGame
        if (drawInGame)
        {
            // The renderer is written only when its state differs from drawInGame.
            if (!myLine.GetComponent<Renderer>().enabled) myLine.GetComponent<Renderer>().enabled = true;
        }
        else
        {
            if (myLine.GetComponent<Renderer>().enabled) myLine.GetComponent<Renderer>().enabled = false;
        }
    }
}
