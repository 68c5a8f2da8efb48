/*
 * Attribute that tags a field with a color string and a colorize-all flag; the shorter
 * constructors chain to the full one, defaulting to null and false.
 */
using UnityEngine;

public class ColorizeAttribute : PropertyAttribute
{
	public readonly string color;
	public readonly bool colorizeAll;
	
	public ColorizeAttribute () : this(null, false)
	{ }
	
	public ColorizeAttribute (string _color) : this (_color, false)
	{ }
	
	public ColorizeAttribute (string _color, bool _all)
	{
		color = _color;
		colorizeAll = _all;
	}
}
