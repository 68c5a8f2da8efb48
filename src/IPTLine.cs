using UnityEngine;
/// <summary>
/// Inspector Panel Lines is a resource that makes it easy to draw lines while executing a resource with minimal code.
/// It has been designed to quickly prototype, explode and draw lines for all debug cases.
/// It's so easy to follow this examples and draw lines to use in your project.
/// 
/// @version 4.6
/// </summary>
public class IPTLine : MonoBehaviour
{
    public Material LineMaterial;  //First you need to assign the default material

    private GameObject myLine;//myLine is used to save a GameObject

    //Public Values which are Changed in the Editor

    public Color rayColor = Color.green;
    public float thickness = 20.0f;

    /// <summary>
    /// These are the default points and can be edited in the inspector. They are read again on
    /// every frame.
    /// </summary>
    public Vector3[] lineSegments = { new Vector3(-6.0f, 0f, 3f), new Vector3(-6.0f, 1f, 7f), new Vector3(-4.0f, 1f, 3f), new Vector3(-1.0f, 5f, 0f) };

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


        //IMPORTANT, set the "type" param to "Normal", this is the default way to work with lines
        myLine = IPLinesPro.Line(lineSegments, rayColor, thickness, TypeLine.Normal, BehaviorLine.Interactive, myLine);
        // Every use of myLine is guarded, so the material and renderer are only touched when the
        // Line call returned an object.
        if (myLine)
        {
            myLine.GetComponent<Renderer>().material.SetColor("_TintColor", rayColor);//This is only working for transparents shaders
        }
        IPLinesPro.SetDefaultMaterial();//This is not obligatory, it only reset the material to the original created at the begining

        //Now the drawInGame
        if (myLine)
        {
            // The renderer is toggled only when its state differs from drawInGame, so the line
            // keeps being regenerated while hidden.
            if (drawInGame)
            {
                if (!myLine.GetComponent<Renderer>().enabled) myLine.GetComponent<Renderer>().enabled = true;
            }
            else
            {
                if (myLine.GetComponent<Renderer>().enabled) myLine.GetComponent<Renderer>().enabled = false;
            }
        }
    }
}
