/*
 * Drives a 2D object toward the last clicked world point, turning it to face its travel direction
 * and setting the animator's "X" float from the horizontal distance. It also records the object's
 * sprite every frame and plays that history back on two child renderers, 20 and 40 frames late. A
 * Transform extension turns an object about the z axis so a chosen local axis points at a target.
 */
using UnityEngine;

namespace Manta.Test
{
	public class MantaMoveTest : MonoBehaviour
	{
		public Transform mousePosition;
		/// <summary>
		/// Units per second for movement, and also the per-second blend rate for turning.
		/// </summary>
		public float SPEED = 1f;
		private Vector3 _targetPosition;
		private Animator _animator;
		private SpriteRenderer _spriteRenderer;
		private SpriteRenderer _manta01SpriteRenderer;
		private SpriteRenderer _manta02SpriteRenderer;
		private System.Collections.Generic.List<Sprite> _spriteList = new System.Collections.Generic.List<Sprite> ();
		// Use this for initialization
		void Start ()
		{
			// Starting at the current point means nothing moves until the first click.
			_targetPosition = mousePosition.position;

			_animator = GetComponent<Animator> ();
			_spriteRenderer = GetComponent<SpriteRenderer> ();
			_manta01SpriteRenderer = transform.FindChild ("Manta02").GetComponent<SpriteRenderer> ();
			_manta02SpriteRenderer = transform.FindChild ("Manta03").GetComponent<SpriteRenderer> ();
		}
	
		// Update is called once per frame
		void Update ()
		{
			_spriteList.Add (_spriteRenderer.sprite);
			int SPRITE_INDEX_DIFF = 20;
			// One sprite is recorded per frame. With 41 entries, the first copy shows entry 21 (20
			// frames back) and the second shows entry 1 (40 frames back), which is then dropped.
			if (_spriteList.Count > SPRITE_INDEX_DIFF) {
				_manta01SpriteRenderer.sprite = _spriteList [_spriteList.Count - SPRITE_INDEX_DIFF];
			}
			if (_spriteList.Count > SPRITE_INDEX_DIFF * 2) {
				_manta02SpriteRenderer.sprite = _spriteList [_spriteList.Count - SPRITE_INDEX_DIFF * 2];
				_spriteList.RemoveAt (0);
			}

			if (Input.GetMouseButtonDown (0)) {
				_targetPosition = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// Flattening z keeps the target on the 2D plane, so the distance check ignores the
				// camera's depth.
				_targetPosition.z = 0f;
			}
			Vector3 diff = _targetPosition - mousePosition.position;

			// Movement stops once the tracked point is within 0.1 units of the target, since 0.1
			// squared is 0.01.
			if (diff.sqrMagnitude > 0.01f) {
				_animator.SetFloat ("X", Mathf.Abs (diff.x));
				_lookAt (diff, SPEED);
				_move (diff, SPEED);
			}
		}

		void _move (Vector3 direction, float speed)
		{
			// The step is at most speed * deltaTime along the offset, e.g. 1 * 0.02 = 0.02 units
			// in a 50 fps frame, and it never overshoots.
			transform.position = Vector3.MoveTowards (transform.position, transform.position + direction, speed * Time.deltaTime);
		}

		void _lookAt (Vector3 direction, float speed)
		{
			float tan = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
			// Turning is skipped while the direction lies within 3 degrees of +x.
			if (Mathf.Abs (tan) > 3f) {
				Quaternion quat = new Quaternion ();
				// Subtracting 90 degrees makes the local up axis face the direction.
				quat.eulerAngles = new Vector3 (0f, 0f, tan - 90f);
				transform.rotation = Quaternion.Slerp (transform.rotation, quat, speed * Time.deltaTime);
			}
		}

		Vector3 _getForward ()
		{
			Quaternion tempRot = transform.rotation;
			// Rotating up gives the world-space direction of the local up axis.
			Vector2 forward = (Vector2)(tempRot * Vector2.up);
			return new Vector3 (forward.x, forward.y, 0f);
		}
	}

}

public static class TransformExtensions
{
	public static void LookAt2D (this Transform self, Transform target, Vector2 forward)
	{
		LookAt2D (self, target.position, forward);
	}

	public static void LookAt2D (this Transform self, Vector3 target, Vector2 forward)
	{
		var defFwd = GetForwardDiffPoint (forward);

		var diff = target - self.position;
		var angle = Mathf.Atan2 (diff.y, diff.x) * Mathf.Rad2Deg;

		// For example, with forward = up and a target straight above, the angle is 90 and the
		// rotation is 0.
		self.rotation = Quaternion.AngleAxis (angle - defFwd, Vector3.forward);
	}

	private static float GetForwardDiffPoint (Vector2 forward)
	{
		if (forward.Equals (Vector2.up)) {
			return 90f;
		} else if (forward.Equals (Vector2.right)) {
			return 0f;
		}
		// Any forward that is neither up nor right is treated like right.
		return 0f;
	}
}
