// Plain stand-in for Unity's Camera, written for this project. Nothing is rendered; the screen, viewport and world mappings
// are worked out from the camera's transform, its projection (orthographic or perspective) and Screen's size.
namespace UnityEngine
{
	/// <summary>
	/// Camera.main here does not check whether that camera is enabled, unlike Unity, which returns
	/// the first enabled camera tagged MainCamera.
	/// </summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f, farClipPlane = 1000f;
		public float depth;
		public Color backgroundColor = new Color (0.19215687f, 0.3019608f, 0.4745098f, 0f);
		public Rect rect = new Rect (0, 0, 1, 1);
		public int cullingMask = -1;

		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }

		// the other camera's settings, transform and layer
		public void CopyFrom (Camera other)
		{
			orthographic = other.orthographic; orthographicSize = other.orthographicSize; fieldOfView = other.fieldOfView;
			nearClipPlane = other.nearClipPlane; farClipPlane = other.farClipPlane; depth = other.depth;
			backgroundColor = other.backgroundColor; rect = other.rect; cullingMask = other.cullingMask;
			transform.position = other.transform.position; transform.rotation = other.transform.rotation;
			gameObject.layer = other.gameObject.layer;
		}

		public static Camera main {
			get {
				GameObject go = GameObject.FindWithTag ("MainCamera");
				return go != null ? go.GetComponent<Camera> () : null;
			}
		}

		public Rect pixelRect { get { return new Rect (rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		/// <summary>
		/// pixelWidth and pixelHeight are float in this stub, while in Unity they are int.
		/// </summary>
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		/// <summary>
		/// In this stub aspect is read-only and always comes from pixelRect, while Unity also lets
		/// it be set.
		/// </summary>
		public float aspect { get { Rect p = pixelRect; return p.height > 0 ? p.width / p.height : 1f; } }

		// half height of the view at a distance along the view direction
		float HalfHeight (float dist) { return orthographic ? orthographicSize : Mathf.Tan (fieldOfView * 0.5f * Mathf.Deg2Rad) * dist; }

		public Vector3 WorldToViewportPoint (Vector3 p)
		{
			Vector3 l = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			float h = HalfHeight (l.z), w = h * aspect;
			if (h == 0f) return new Vector3 (0.5f, 0.5f, l.z);
			return new Vector3 (l.x / (2f * w) + 0.5f, l.y / (2f * h) + 0.5f, l.z);
		}
		public Vector3 ViewportToWorldPoint (Vector3 v)
		{
			float h = HalfHeight (v.z), w = h * aspect;
			Vector3 l = new Vector3 ((v.x - 0.5f) * 2f * w, (v.y - 0.5f) * 2f * h, v.z);
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToViewportPoint (Vector3 s)
		{
			Rect p = pixelRect;
			return new Vector3 ((s.x - p.x) / p.width, (s.y - p.y) / p.height, s.z);
		}
		public Vector3 ViewportToScreenPoint (Vector3 v)
		{
			Rect p = pixelRect;
			return new Vector3 (p.x + v.x * p.width, p.y + v.y * p.height, v.z);
		}
		public Vector3 WorldToScreenPoint (Vector3 p) { return ViewportToScreenPoint (WorldToViewportPoint (p)); }
		public Vector3 ScreenToWorldPoint (Vector3 s) { return ViewportToWorldPoint (ScreenToViewportPoint (s)); }
		public Ray ViewportPointToRay (Vector3 v)
		{
			Vector3 near = ViewportToWorldPoint (new Vector3 (v.x, v.y, nearClipPlane));
			if (orthographic) return new Ray (near, transform.rotation * Vector3.forward);
			return new Ray (near, near - transform.position);
		}
		public Ray ScreenPointToRay (Vector3 s) { return ViewportPointToRay (ScreenToViewportPoint (s)); }
	}
}
