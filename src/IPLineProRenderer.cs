using UnityEngine;

	/// <summary>
	/// A line renderer drawn through IPLinesPro: it keeps a list of positions and draws them again
	/// every frame.
	/// </summary>
public class IPLineProRenderer : MonoBehaviour {

	/// <summary>
	/// Strip joins each position to the next; otherwise the positions are taken in pairs.
	/// </summary>
	public bool isStripLine = true;
	/// <summary>
	/// Line material; when null the IPLinesPro material is used.
	/// </summary>
	public Material material;
	/// <summary>
	/// When false the positions are relative to this object.
	/// </summary>
	public bool useWorldSpace = true;

	Vector3[] positions = new Vector3[0];
	Color startColor = Color.white;
	float startWidth = 1f;
	GameObject myLine;

	/// <summary>
	/// IPLinesPro gives a line one colour, so the start colour is the one drawn.
	/// </summary>
	public void SetColors(Color start, Color end){

		startColor = start;
	}

	/// <summary>
	/// Widths are IPLinesPro thickness: 1 draws thin lines, other values quads of width/100 units.
	/// Only the start width is drawn.
	/// </summary>
	public void SetWidth(float start, float end){

		startWidth = start;
	}

	/// <summary>
	/// Sets the number of positions, keeping those already set.
	/// </summary>
	public void SetVertexCount(int count){

		System.Array.Resize(ref positions, count);
	}

	public void SetPosition(int index, Vector3 position){

		positions[index] = position;
	}

	// LateUpdate, so the positions set in this frame's Update are the ones drawn.
	void LateUpdate(){

		if(positions.Length < 2) return;

		// The line object stays where IPLinesPro puts it, so the points are handed over in world
		// space.
		Vector3[] points = new Vector3[positions.Length];

		for(int i = 0; i < positions.Length; i ++){

			points[i] = useWorldSpace ? positions[i] : transform.TransformPoint(positions[i]);
		}

		IPLinesPro.SetMaterial(material);
		myLine = IPLinesPro.Line(points, startColor, startWidth, isStripLine ? TypeLine.Strip : TypeLine.Normal, BehaviorLine.Interactive, myLine);
		IPLinesPro.SetDefaultMaterial();
	}
}
