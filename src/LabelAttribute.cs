using UnityEngine;

/// <summary>
/// The name and tooltip a field shows in the inspector instead of its own name.
/// </summary>
public class LabelAttribute : PropertyAttribute
{
	public readonly string label;
	public readonly string tooltip;
	public readonly string color;
	public readonly bool colorizeAll;

	public LabelAttribute (string _label, string _tooltip) : this (_label, _tooltip, null, false)
	{ }

	public LabelAttribute (string _label, string _tooltip, string _color, bool _all)
	{
		label = _label;
		tooltip = _tooltip;
		color = _color;
		colorizeAll = _all;
	}
}
