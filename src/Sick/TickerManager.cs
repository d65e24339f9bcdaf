/*
 * Queues messages and shows each one as a ticker object on the dialog canvas, at most five at
 * once. add enqueues a message. Update, about every 0.1 seconds, starts a coroutine that first
 * slides all tagged tickers and lowers showing_count by delete_count, then spawns one ticker from
 * the queue. Spawning raises showing_count by one, and that count picks the new ticker's position.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Sick
{
	public class TickerManager : MonoBehaviour
	{
		public GameObject tickerPrefab;
		Transform canvas;

		public int showing_count = 0;
		public int delete_count = 0;
		float update_interval_count;
		Queue<string> queue = new Queue<string>();
		readonly int MAX_QUEUE = 5;
		readonly float UPDATE_INTERVAL_SEC = 0.1f;

		public List<string> messageList = new List<string>();

		void Start ()
		{
			canvas = GameObject.Find ("Canvases/DialogCanvas").transform;
		}
		
		void Update ()
		{
			update_interval_count += Time.deltaTime;
			if (update_interval_count > UPDATE_INTERVAL_SEC) {
				// When nothing can be spawned the timer is not reset, so this branch runs on every
				// frame and slides whenever deletions are pending.
				if (queue.Count <= 0 || showing_count >= MAX_QUEUE) {
					if (delete_count > 0) {
						StartCoroutine (_slideTickers ());
					}
					return;
				}
				StartCoroutine (_execTicker ());
				update_interval_count = 0;
			}
		}

		IEnumerator _execTicker ()
		{
			yield return StartCoroutine (_slideTickers ());
			yield return StartCoroutine (_checkQue ());
		}

		IEnumerator _slideTickers ()
		{
			if (delete_count <= 0) yield return null;
			GameObject[] objs = GameObject.FindGameObjectsWithTag ("Ticker");
			foreach (var item in objs) {
				item.transform.GetComponent<Ticker> ().slide ();
			}
			attachShowingCount (delete_count * -1);
			delete_count = 0;
			yield return null;
		}

		IEnumerator _checkQue ()
		{
			if (queue.Count == 0) {
				yield break;
			}

			string message = queue.Dequeue ();
			if (string.IsNullOrEmpty (message)) {
				yield break;
			}
			// Built from the count before the increment below, so the new ticker takes the next
			// free slot; SetParent with false keeps these values as canvas-local coordinates.
			Vector3 pos = new Vector3 (tickerPrefab.transform.position.x, convertYPosition (showing_count), 0);
			GameObject tickerObj = (GameObject)Instantiate (tickerPrefab, pos, tickerPrefab.transform.rotation);
			attachShowingCount (1);
			tickerObj.transform.SetParent (canvas.transform, false);
			var text = tickerObj.transform.FindChild ("Panel/Text").transform.GetComponent<Text> ();
			text.text = message;
			yield return null;
		}

		public void add (string message)
		{
			if (showing_count >= MAX_QUEUE) {
				Debug.LogError ("Ticker MAX_REQUEST!");
				return;
			}
			messageList.Add (message);
			queue.Enqueue (message);
		}

		/// <summary>
		/// Maps a slot index to a Y coordinate, with slots 100 units apart; count is clamped to
		/// 0..4, so slot 0 gives 355 and slot 2 gives 155.
		/// </summary>
		public float convertYPosition (int count)
		{
			int min = 0;
			int max = MAX_QUEUE - 1;
			count = Mathf.Clamp (count, min, max);
			return 355 - (100 * count);
		}

		public void attachShowingCount (int attach)
		{
			int count = showing_count + attach;
			int min = 0;
			int max = MAX_QUEUE;
			showing_count = Mathf.Clamp (count, min, max);
		}
	}
}
