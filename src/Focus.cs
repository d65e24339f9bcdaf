/*
 * Scales the DragArea child to half the given size; for example, (4, 2) gives scale (2, 1, 0).
 */
using UnityEngine;

public class Focus : MonoBehaviour
{
	private Transform dragArea;

	void Awake ()
	{
		dragArea = this.transform.FindChild ("DragArea");
	}

	public void setSize(Vector2 size)
	{
		var half = size / 2;
		dragArea.localScale = half;
	}
}
