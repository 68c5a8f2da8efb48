// Stand-in for the NGUI interface kit: widgets, buttons, sliders, the event camera's taps and
// presses, the wheel joystick and the few helpers the game's scripts use.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	// Widgets are read from their fields on every pass, so there is no cached geometry to rebuild.
	public void MarkAsChanged() { }
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
	public string normalSprite, hoverSprite, pressedSprite, disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		if (enabled) EventDelegate.Execute(onClick);
	}
}

public class UIProgressBar : MonoBehaviour
{
	public static UIProgressBar current;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set
		{
			mValue = Mathf.Clamp01(value);
			UIProgressBar before = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = before;
		}
	}
}

public class UISlider : UIProgressBar { }

public class EventDelegate
{
	public delegate void Callback();
	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static EventDelegate Add(List<EventDelegate> list, Callback call)
	{
		foreach (EventDelegate d in list) if (d.callback == call) return d;
		EventDelegate added = new EventDelegate(call);
		list.Add(added);
		return added;
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.callback();
	}
}

// Taps and presses arrive as the NGUI event camera sends them: messages to the touched object.
public static class UICamera
{
	public static int currentTouchID = -1;
	static int lastTouch;
	static readonly Dictionary<GameObject, int> held = new Dictionary<GameObject, int>();

	public static void Tap(GameObject go)
	{
		if (!go.activeInHierarchy) return;
		currentTouchID = ++lastTouch;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public static void Hold(GameObject go)
	{
		if (!go.activeInHierarchy) return;
		currentTouchID = held[go] = ++lastTouch;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
	}

	public static void Release(GameObject go)
	{
		if (!held.TryGetValue(go, out currentTouchID)) return;
		held.Remove(go);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}
}

public static class NGUITools
{
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : Random.Range(min, max + 1);
	}
}

// The on-screen steering wheel; reads -1..1 on each axis while its object is active.
public class UIJoystick : MonoBehaviour
{
	public float joyStickPosX, joyStickPosY;

	public static void Stick(Vector2 v)
	{
		foreach (UIJoystick j in FindObjectsOfType<UIJoystick>())
		{
			j.joyStickPosX = Mathf.Clamp(v.x, -1f, 1f);
			j.joyStickPosY = Mathf.Clamp(v.y, -1f, 1f);
		}
	}
}
