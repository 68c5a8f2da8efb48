using UnityEngine;

/// <summary>
/// <c>Boundary</c> SubClase para definir un limite
/// </summary>
public class Boundary 
{		
	/// <summary>
	/// Both corners start at the origin until set.
	/// </summary>
	public Vector2 min = Vector2.zero;
	public Vector2 max = Vector2.zero;
}
