using UnityEngine;

/// <summary>
/// A heading with its tooltip shown above a field in the inspector.
/// </summary>
public class CommentAttribute : PropertyAttribute
{
	public readonly string comment;
	public readonly string tooltip;
	public readonly string color;
	public readonly int height;

	public CommentAttribute (string _comment, string _tooltip, string _color, int _height)
	{
		comment = _comment;
		tooltip = _tooltip;
		color = _color;
		height = _height;
	}
}
