using UnityEngine;

namespace Manta.Test
{
	public class AnimeChange : MonoBehaviour
	{
		public string[] triggers;
		private int index = 0;
		// Use this for initialization
		void Start ()
		{
			// Fires triggers[0] at start, so an empty array fails here.
			_render ();
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (Input.GetMouseButtonDown (0)) {
				index++;
				// Wraps to the first trigger after the last, so clicks cycle through all of them.
				if (index >= triggers.Length) {
					index = 0;
				}
				_render ();
			}
		}

		void _render ()
		{
			GetComponent<Animator> ().SetTrigger (triggers [index]);
		}
	}
}
