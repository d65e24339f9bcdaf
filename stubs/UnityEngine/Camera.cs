// Stand-in for Unity's Camera: orthographic, size 5, looking at a 640x1136 portrait screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>
		/// Never read in this stub: the projections below always work orthographically and ignore
		/// the camera's rotation, unlike Unity's Camera.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;

		public static Camera main {
			get {
				var go = GameObject.FindWithTag("MainCamera");
				return go != null ? go.GetComponent<Camera>() : null;
			}
		}

		private float _halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * _halfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / (2 * _halfWidth) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var v = WorldToViewportPoint(p);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
