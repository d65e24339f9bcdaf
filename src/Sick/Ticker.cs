/*
 * One sliding notice in a stack managed by TickerManager. Awake takes its slot from showing_count
 * and places it, transparent, at FROM_X. Start slides it to TO_X and fades the background up.
 * After more than UPDATE_INTERVAL_SEC it fades, slides back out, increments delete_count and
 * destroys itself. slide lowers its slot index by delete_count. Only a SHOWING ticker can slide or
 * leave, so these tweens never overlap.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Sick
{
	public class Ticker : MonoBehaviour
	{
		private TickerManager tickerManager;
		private RectTransform rectTransform;
		private Image bg;

		private readonly float UPDATE_INTERVAL_SEC = 3f;
		private readonly float FROM_X = 525f;
		private readonly float TO_X = 120f;
		private float alpha_max = 0.15f;
		private float alpha_duration = 0.5f;
		private float appear_duration = 0.5f;

		private int show_id;
		private float update_interval_count;
		public STATE state;

		void Awake()
		{
			tickerManager = (TickerManager)FindObjectOfType(typeof(TickerManager));

			state = STATE.BIGINING;
			// The slot index is read once, when the ticker is created.
			show_id = tickerManager.showing_count;

			rectTransform = this.GetComponent<RectTransform>();
			rectTransform.DOAnchorPos(new Vector2(FROM_X, tickerManager.convertYPosition(show_id)), 0, false);
			bg = this.gameObject.GetComponent<Image>();
			bg.DOFade(0, 0);
		}

		void Start()
		{
			_show();
		}

		void Update()
		{
			// The index is reset here, but the position only follows on the next slide.
			if (tickerManager.showing_count == 1) show_id = 0;

			update_interval_count += UnityEngine.Time.deltaTime;
			// The timer keeps running while the ticker slides. _destroy returns early unless
			// SHOWING, so it retries every frame until the slide ends.
			if (update_interval_count > UPDATE_INTERVAL_SEC)
			{
				_destroy();
			}
		}

		private void _show()
		{
			rectTransform.DOAnchorPos(new Vector2(TO_X, tickerManager.convertYPosition(show_id)), appear_duration, false).OnComplete(() => 
			{
				state = STATE.SHOWING;
			});
			bg.DOFade(alpha_max, alpha_duration);
		}

		public void slide()
		{
			if (state != STATE.SHOWING) return;
			state = STATE.SLIDING;
	
			// For example, slot 3 with delete_count 2 moves to slot 1.
			show_id = show_id - tickerManager.delete_count;
			rectTransform.DOAnchorPosY(tickerManager.convertYPosition(show_id), 0.3f, false).OnComplete(() => 
			{
				state = STATE.SHOWING;
			});
		}

		private void _destroy()
		{
			if (state != STATE.SHOWING) return;
			state = STATE.FINISING;

			// The count rises as soon as the exit starts, before the tween finishes.
			tickerManager.delete_count++;
			bg.DOFade(0, 0.5f);
			rectTransform.DOAnchorPosX(FROM_X, appear_duration, false).OnComplete(() => 
			{
				Destroy(gameObject);
			});
		}

		public enum STATE
		{
			BIGINING,
			SHOWING, 
			SLIDING, 
			FINISING
		}
	}

}
