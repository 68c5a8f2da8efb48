// Stand-in for the Unity engine (UnityEngine): Camera (main by tag, viewport rect, orthographic and perspective projection) and Screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		Rect r = new Rect(0, 0, 1, 1);
		public bool orthographic;
		public float orthographicSize = 5f, fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in FindObjectsOfType<Camera>())
					if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}
		// The normalized viewport rect, kept inside the screen as Unity does.
		public Rect rect
		{
			get { return r; }
			set { float x = Mathf.Clamp01(value.x), y = Mathf.Clamp01(value.y); r = new Rect(x, y, Mathf.Clamp01(value.xMax) - x, Mathf.Clamp01(value.yMax) - y); }
		}
		public Rect pixelRect => new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height);
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

		// Half sizes of the view at camera-space depth z.
		Vector2 Half(float z) { float h = orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); return new Vector2(h * aspect, h); }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			Vector2 h = Half(l.z);
			return new Vector3((l.x / h.x + 1f) * 0.5f, (l.y / h.y + 1f) * 0.5f, l.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p); Rect px = pixelRect;
			return new Vector3(px.x + v.x * px.width, px.y + v.y * px.height, v.z);
		}
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}
}
