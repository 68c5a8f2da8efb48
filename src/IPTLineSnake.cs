/*
 * Draws an animated sine wave as a line. Start adds the line renderer component and applies the
 * inspector settings. Each Update applies them again and places numSegments points along local x,
 * with a time-shifted sine on y.
 */
using UnityEngine;

public class IPTLineSnake : MonoBehaviour {
	public Material LineMaterial; 
	IPLineProRenderer LRPro;
	public Color startColor = Color.blue;
	public Color endColor = Color.blue;
	public float startWidth = 1f;
	public float endWidth = 1f;
	public bool useStripLines = true;
	
	public int numSegments =20;
	public float lenght = 20f;
	public float frecuency =1.5f;
	public float amplitude =1f;


	
	void  Start () {
		// LRPro stays null until Start runs, so Update depends on Start having run first.
		LRPro = gameObject.AddComponent<IPLineProRenderer>();
		LRPro.isStripLine = useStripLines;
		if( LineMaterial){
			LRPro.material = LineMaterial;
		}
		LRPro.SetColors(startColor, endColor);
		LRPro.SetWidth(startWidth, endWidth);
		LRPro.useWorldSpace = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(!enabled) return;
		LRPro.isStripLine = useStripLines;
		LRPro.SetColors(startColor, endColor);
		LRPro.SetWidth(startWidth, endWidth);
		LRPro.SetVertexCount(numSegments);
		
		LRPro.SetPosition(0, Vector3.zero);
		Vector3 pos = Vector3.zero;
		for (var i = 1; i <numSegments; i++)
		{
			// Spacing is i/numSegments, so the last point (i = numSegments-1) stops short of
			// lenght. With 20 segments and a length of 20, it lands at x=19.
			pos.x =Mathf.Lerp(0f, lenght, (float)i / (float)numSegments);
			// The phase advances by the raw index i, so neighbouring points differ by one radian
			// whatever their spacing.
			pos.y =Mathf.Sin(i + Time.time * frecuency) * amplitude;
			LRPro.SetPosition(i,pos);
		}
		
	}
	

}
