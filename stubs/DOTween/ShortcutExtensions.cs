// Stand-in for DOTween's shortcut extension methods (the DO... calls on transforms, renderers and UI
// graphics): each starts a Tweener from the current value to the end value.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 end, float duration)
		{
			// Each DO method here reads its start value at the call, while DOTween reads it when
			// the tween first updates.
			var from = target.localScale;
			return new Tweener(target, duration, t => target.localScale = Vector3.Lerp(from, end, t));
		}

		public static Tweener DOMoveY(this Transform target, float end, float duration)
		{
			float from = target.position.y;
			return new Tweener(target, duration, t => {
				var p = target.position;
				p.y = Mathf.Lerp(from, end, t);
				target.position = p;
			});
		}

		public static Tweener DOColor(this SpriteRenderer target, Color end, float duration)
		{
			var from = target.color;
			return new Tweener(target, duration, t => target.color = Color.Lerp(from, end, t));
		}

		public static Tweener DOFade(this Graphic target, float end, float duration)
		{
			float from = target.color.a;
			return new Tweener(target, duration, t => {
				var c = target.color;
				c.a = Mathf.Lerp(from, end, t);
				target.color = c;
			});
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 end, float duration, bool snapping)
		{
			var from = target.anchoredPosition;
			return new Tweener(target, duration, t => target.anchoredPosition = new Vector2(
				_snap(Mathf.Lerp(from.x, end.x, t), snapping), _snap(Mathf.Lerp(from.y, end.y, t), snapping)));
		}

		public static Tweener DOAnchorPosX(this RectTransform target, float end, float duration, bool snapping)
		{
			float from = target.anchoredPosition.x;
			return new Tweener(target, duration, t => target.anchoredPosition = new Vector2(
				_snap(Mathf.Lerp(from, end, t), snapping), target.anchoredPosition.y));
		}

		public static Tweener DOAnchorPosY(this RectTransform target, float end, float duration, bool snapping)
		{
			float from = target.anchoredPosition.y;
			return new Tweener(target, duration, t => target.anchoredPosition = new Vector2(
				target.anchoredPosition.x, _snap(Mathf.Lerp(from, end, t), snapping)));
		}

		/// <summary>Stops the tweens of this target for good; returns how many.</summary>
		public static int DOKill(this SpriteRenderer target)
		{
			// There is no complete argument as in DOTween's DOKill, so killed tweens never jump to
			// their end value or run OnComplete.
			return Tweener._kill(target);
		}

		private static float _snap(float v, bool snapping)
		{
			return snapping ? Mathf.Round(v) : v;
		}
	}
}
